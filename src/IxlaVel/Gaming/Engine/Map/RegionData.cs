/*
 * Runs as a coroutine that resolves the device's country: it starts location services, waits for a
 * fix, sends the latitude and longitude to a reverse-geocoding web service, and copies the country
 * code and name from the XML reply into the static CountryData. Run it with StartCoroutine and
 * read CountryData only after it ends; any timeout, failure or non-OK reply leaves both strings
 * empty.
 */
using UnityEngine;
using System.Collections;
using IxlaVel.Gaming.Plugins;

namespace IxlaVel.Gaming.Engine.Map
{
    public class RegionData
    {
        #region Members (Private)

        static float latitude;
        static float longitude;

        #endregion

        #region Members (Public)

        public static CountryInfo CountryData;
        #endregion

        public RegionData()
        {

        }

        #region Methods (Public)
        public static IEnumerator GetCountry()
        {

            // Both strings are cleared before any waiting, so every early exit below leaves them
            // empty.
            CountryData = default(CountryInfo);
            CountryData.CountryCode = string.Empty;
            CountryData.CountryName = string.Empty;

            Input.location.Start();
            // One-second polls while the service is still initializing, so the wait is about 20
            // seconds at most.
            int maximumWait = 20;
            while (Input.location.status == LocationServiceStatus.Initializing && maximumWait > 0)
            {
                yield return new WaitForSeconds(1);
                maximumWait--;
            }
            if (maximumWait < 1 || Input.location.status == LocationServiceStatus.Failed)
            {
                Input.location.Stop();
                yield break;
            }
            latitude = Input.location.lastData.latitude;
            longitude = Input.location.lastData.longitude;
            Input.location.Stop();
            // InvariantCulture keeps '.' as the decimal mark, so locales that write ',' cannot
            // break the latlng pair.
            WWW www = new WWW("https://maps.googleapis.com/maps/api/geocode/xml?latlng=" + latitude.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + longitude.ToString(System.Globalization.CultureInfo.InvariantCulture) + "&sensor=true");
            yield return www;
            if (www.error != null)
            {
                yield break;
            }
            MyDebug.Log(www.text);
            System.Xml.XmlDocument reverseGeocodeResult = new System.Xml.XmlDocument();
            // With no resolver, no external resources are fetched while the reply is parsed.
            reverseGeocodeResult.XmlResolver = null;
            reverseGeocodeResult.LoadXml(www.text);
            // Only a reply whose first status element reads "OK" goes on to fill CountryData.
            if (reverseGeocodeResult.GetElementsByTagName("status").Item(0).ChildNodes.Item(0).Value != "OK")
            {
                yield break;
            }

            // The XPath picks the address component whose type is country; its short and long
            // names become the code and the name.
            CountryData.CountryCode = GetDataFromXML.RetriveFromXML(reverseGeocodeResult, "GeocodeResponse/result/address_component[type='country']/short_name");
            CountryData.CountryName = GetDataFromXML.RetriveFromXML(reverseGeocodeResult, "GeocodeResponse/result/address_component[type='country']/long_name");


            
        }
        #endregion
    }
}
