using System;
using System.Xml.Serialization;

namespace IxlaVel.Gaming.Engine.Leaderboard
{
    /// <summary>
    /// Represents a Individual achievement
    /// <para>This type can be XMLSerialized and stored to disk using the XmlSerializer.</para>
    /// </summary>
    [Serializable]
    public class Achievement
    {
        #region Members (Public)

        /// <summary>
        /// Unique identifier to define an achievement
        /// </summary>
        [XmlAttribute("ID")]
        public String ID;

        /// <summary>
        /// Name of achievement as desire
        /// </summary>
        [XmlAttribute("Name")]
        public String Name;

        /// <summary>
        /// Identifier of the achievement on Google Play Games
        /// </summary>
        [XmlAttribute("GoogleID")]
        public String GoogleAchievementID;

        /// <summary>
        /// Flag achievement is completed
        /// </summary>
        [XmlAttribute("Completed")]
        public bool IsCompletedOnce;

        /// <summary>
        /// Flag achievement is posted to Google Play Games
        /// </summary>
        [XmlAttribute("Posted")]
        public bool IsPosted;

        #endregion

        #region Constructor

        /// <summary>
        /// Parameterless constructor needed by XmlSerializer.
        /// </summary>
        public Achievement()
        {
            this.ID = string.Empty;
            this.Name = string.Empty;
            this.GoogleAchievementID = string.Empty;
        }

        public Achievement(string id, string name, string googleAchievementID)
        {
            this.ID = id;
            this.Name = name;
            this.GoogleAchievementID = googleAchievementID;
        }
        #endregion
    }
}
