/*
 * Looks up a localized text entry by its code in a per-language XML resource and returns it with
 * that language's font, font material and a text colour. Each call loads the content resource,
 * falls back to English, and throws if English is also missing. It then fetches the font and
 * material into shared static fields and selects the Data element whose Code child matches. Colour
 * channels start from the material's current colour, are replaced by any Forecolor child values,
 * and the result is written back into the material. The one-argument overload always asks for
 * English.
 */
using System;
using IxlaVel.Gaming.Engine;
using UnityEngine;
using System.Xml;

namespace IxlaVel.Gaming.Engine
{
    public partial class MultilingualManager
    {
        public MultilingualManager()
        {

        }

        /// <summary>
        /// Static and shared by every call, and overwritten by GetRegionalFont on each lookup.
        /// </summary>
        private static Font regionalFont = new Font();
        private static Material regionalFontMaterial;

        public static LanguageData GetRegionalText(string xmlTag)
        {
            return GetRegionalText(xmlTag, "English");
        }

        public static LanguageData GetRegionalText(string xmlTag, string language)
        {
            LanguageData returnData = new LanguageData();

            XmlDocument localXML = new XmlDocument();

            float r, g, b, a;
            // The resource path is Language/<language>/Content, so "French" gives
            // Language/French/Content, and its text is parsed as XML below.
            TextAsset LanguageResource = (TextAsset)Resources.Load("Language/" + language + "/Content");

            if (LanguageResource == null)
            {
                LanguageResource = (TextAsset)Resources.Load("Language/English/Content");
                if (LanguageResource == null)
                {
                    throw new Exception("Default Language English not found..");

                }
            }

            // The font lookup uses the requested language even when the content has fallen back to
            // English.
            GetRegionalFont(out regionalFont, out regionalFontMaterial, language);

            MyDebug.Log(regionalFontMaterial.color);
            // Channels start from the material's current colour, so a Forecolor child missing from
            // the entry leaves that channel unchanged.
            r = regionalFontMaterial.color.r;
            g = regionalFontMaterial.color.g;
            b = regionalFontMaterial.color.b;
            a = regionalFontMaterial.color.a;

            if (LanguageResource != null)
            {
                localXML.LoadXml(LanguageResource.text);

                // The tag "Title", for example, selects the first Language/Data element whose Code
                // child text equals Title.
                string query = "Language/Data[Code='" + xmlTag + "']";
                XmlNode ln = localXML.SelectSingleNode(query);
                // When no entry matches, the empty LanguageData created at the start is returned
                // with no font, material or message.
                if (ln != null)
                {
                    returnData = new LanguageData();
                    returnData.Code = xmlTag;
                    returnData.LanguageFont = regionalFont;
                    returnData.FontMaterial = regionalFontMaterial;
                    XmlNode textNode = ln.SelectSingleNode("Text");

                    if (textNode != null)
                    {
                        returnData.Message = textNode.InnerText;
                    }


                    textNode = ln.SelectSingleNode("Forecolor/r");
                    if (textNode != null)
                    {
                        // If parsing fails, TryParse sets r to 0, so a malformed value gives a
                        // zero channel instead of keeping the material's value.
                        float.TryParse(textNode.InnerText, out r);
                        // Values above 2 are read as 0–255 and divided by 255 (255 → 1); values
                        // in (1, 2] clamp to 1; the sign is then dropped (-0.5 → 0.5).
                        if (r > 2)
                        {
                            r = r / 255;
                        }
                        else if (r > 1)
                        {
                            r = Mathf.Clamp01(r);
                        }
                        r = Math.Abs(r);
                    }


                    textNode = ln.SelectSingleNode("Forecolor/g");
                    if (textNode != null)
                    {
                        // Same scaling as the red channel, so 128 becomes about 0.502.
                        float.TryParse(textNode.InnerText, out g);
                        if (g > 2)
                        {
                            g = g / 255;
                        }
                        else if (g > 1)
                        {
                            g = Mathf.Clamp01(g);
                        }
                        g = Math.Abs(g);
                    }


                    textNode = ln.SelectSingleNode("Forecolor/b");
                    if (textNode != null)
                    {
                        float.TryParse(textNode.InnerText, out b);
                        if (b > 2)
                        {
                            b = b / 255;
                        }
                        else if (b > 1)
                        {
                            b = Mathf.Clamp01(b);
                        }
                        b = Math.Abs(b);
                    }


                    textNode = ln.SelectSingleNode("Forecolor/a");
                    if (textNode != null)
                    {
                        float.TryParse(textNode.InnerText, out a);
                        if (a > 2)
                        {
                            a = a / 255;
                        }
                        else if (a > 1)
                        {
                            a = Mathf.Clamp01(a);
                        }
                        a = Math.Abs(a);
                    }


                    // FontMaterial is the shared regionalFontMaterial, so this colour stays on
                    // that material and is the starting colour for the next lookup.
                    returnData.FontMaterial.SetColor("_Color", new Color(r, g, b, a));
                }
            }
            return returnData;
        }
    }
}
