using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
    /// <summary>
    /// One text of Language/&lt;language&gt;/Content with the font and material to show it in,
    /// as MultilingualManager.GetRegionalText returns it.
    /// </summary>
    public class LanguageData
    {
        #region Members (Public)

        public string Code;
        public string Message;
        public Font LanguageFont;
        public Material FontMaterial;

        #endregion
    }
}
