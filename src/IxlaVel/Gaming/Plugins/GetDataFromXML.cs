using System;
using System.Globalization;
using System.Xml;

namespace IxlaVel.Gaming.Plugins
{
    /// <summary>
    /// Forms of a language: two-letter ISO 639-1 code ("en") or English name ("English")
    /// </summary>
    public enum LanguageISO
    {
        TwoLetter,
        Name
    }

    /// <summary>
    /// Forms of a country: two-letter ISO 3166 code ("US") or English name ("United States")
    /// </summary>
    public enum CountryISO
    {
        TwoLetterCode,
        Name
    }

    /// <summary>
    /// A country's code and name
    /// </summary>
    public struct CountryInfo
    {
        public string CountryCode;
        public string CountryName;
    }

    /// <summary>
    /// Converts languages and countries between their ISO forms (from .NET's CultureInfo and
    /// RegionInfo) and reads values out of XML documents.
    /// </summary>
    public static class GetDataFromXML
    {
        #region Methods (Public)

        /// <summary>
        /// Converts a language from one form to another, eg: "en" TwoLetter to Name gives "English"
        /// </summary>
        /// <returns>The language in the asked form; string.Empty when unknown</returns>
        public static string GetLanguageInfo(string value, LanguageISO from, LanguageISO to)
        {
            foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.NeutralCultures))
            {
                if (string.Equals(LanguageForm(culture, from), value, StringComparison.OrdinalIgnoreCase))
                    return LanguageForm(culture, to);
            }

            return string.Empty;
        }

        /// <summary>
        /// Converts a country from one form to another, eg: "US" TwoLetterCode to Name gives "United States"
        /// </summary>
        /// <returns>The country in the asked form; string.Empty when unknown</returns>
        public static string GetCountryInfo(string value, CountryISO from, CountryISO to)
        {
            foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
            {
                RegionInfo region = new RegionInfo(culture.Name);
                if (string.Equals(CountryForm(region, from), value, StringComparison.OrdinalIgnoreCase))
                    return CountryForm(region, to);
            }

            return string.Empty;
        }

        /// <summary>
        /// Inner text of the first node the xpath selects
        /// </summary>
        /// <returns>Node's text; string.Empty when no node matches</returns>
        public static string RetriveFromXML(XmlDocument document, string xpath)
        {
            XmlNode node = document.SelectSingleNode(xpath);
            return node == null ? string.Empty : node.InnerText;
        }
        #endregion

        #region Methods (Private)

        static string LanguageForm(CultureInfo culture, LanguageISO form)
        {
            return form == LanguageISO.TwoLetter ? culture.TwoLetterISOLanguageName : culture.EnglishName;
        }

        static string CountryForm(RegionInfo region, CountryISO form)
        {
            return form == CountryISO.TwoLetterCode ? region.TwoLetterISORegionName : region.EnglishName;
        }
        #endregion
    }
}
