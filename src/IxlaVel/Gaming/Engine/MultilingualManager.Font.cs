using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
    public partial class MultilingualManager
    {
        #region Methods (Public)

        /// <summary>
        /// The font Language/&lt;language&gt;/Font and its material; English's when the language
        /// has none.
        /// </summary>
        public static void GetRegionalFont(out Font font, out Material fontMaterial, string language)
        {
            font = Resources.Load("Language/" + language + "/Font", typeof(Font)) as Font;
            if (font == null)
            {
                font = Resources.Load("Language/English/Font", typeof(Font)) as Font;
            }

            fontMaterial = font.material;
        }

        #endregion
    }
}
