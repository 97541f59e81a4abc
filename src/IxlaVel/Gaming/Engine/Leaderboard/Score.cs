using System;
using System.Xml.Serialization;

namespace IxlaVel.Gaming.Engine.Leaderboard
{
    /// <summary>
    /// Kind of values a leaderboard holds
    /// </summary>
    public enum LeaderboardType
    {
        Score,
        Time
    }

    /// <summary>
    /// Order in which a leaderboard sorts its values
    /// </summary>
    public enum ShortMethod
    {
        Ascending,
        Descending
    }

    /// <summary>
    /// Represents a individual score entry of a leaderboard
    /// <para>This type can be XMLSerialized and stored to disk using the XmlSerializer.</para>
    /// </summary>
    [Serializable]
    public class Score
    {
        #region Members (Public)

        /// <summary>
        /// Name of the player of the score
        /// </summary>
        [XmlAttribute("Name")]
        public String Name;

        /// <summary>
        /// Score or time as text, read back with float.Parse or TimeSpan.Parse by the board
        /// </summary>
        [XmlAttribute("BestScore")]
        public String BestScore;

        #endregion

        #region Constructor

        /// <summary>
        /// Parameterless constructor needed by XmlSerializer.
        /// </summary>
        public Score()
        {

        }

        public Score(string name, string bestScore)
        {
            this.Name = name;
            this.BestScore = bestScore;
        }

        #endregion
    }
}
