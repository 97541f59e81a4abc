// Stand-in for the device-details Android plug-in (IxlaVel.Gaming.Plugins.DeviceDetailAndroid): answers from this
// machine (its network card and its culture).
using System.Globalization;
using System.Net.NetworkInformation;

namespace IxlaVel.Gaming.Plugins
{
	public class DeviceDetailAndroid
	{
		public static string getMacAddress()
		{
			foreach (NetworkInterface card in NetworkInterface.GetAllNetworkInterfaces())
			{
				byte[] bytes = card.GetPhysicalAddress().GetAddressBytes();
				if (card.NetworkInterfaceType != NetworkInterfaceType.Loopback && bytes.Length == 6)
					return string.Join(":", System.Array.ConvertAll(bytes, b => b.ToString("X2")));
			}
			return "00:00:00:00:00:00";
		}

		public static string getLanguageCode()
		{
			if (CultureInfo.CurrentCulture.Equals(CultureInfo.InvariantCulture))
				return string.Empty;
			return CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
		}

		public static string getCountryCodeByTelephone()
		{
			if (CultureInfo.CurrentCulture.Equals(CultureInfo.InvariantCulture))
				return string.Empty;
			return RegionInfo.CurrentRegion.TwoLetterISORegionName;
		}
	}
}
