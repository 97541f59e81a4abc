using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace IxlaVel.Gaming.Engine.Config
{
    /// <summary>
    /// The game's configuration, read by LoadXML from Resources "Config/gameconfiguration"
    /// <para>This type can be XMLSerialized using the XmlSerializer.</para>
    /// </summary>
    [Serializable]
    public class Configurations
    {
        #region Members (Public)

        public String AppName;
        public String BundleID;
        public String AppID;
        public String AppURL;
        public String SupportEMail;
        public String OS;

        /// <summary>
        /// Public key that GoogleIAB.init takes
        /// </summary>
        public String GoogleIABKey;

        public AdNetwork Ads = new AdNetwork();
        public List<Media> Social = new List<Media>();
        public List<Products> InApps = new List<Products>();
        public GameCenterData GameCenter = new GameCenterData();
        public AnalyticsData Analytics = new AnalyticsData();

        #endregion
    }

    /// <summary>
    /// Ad networks of the game and its code on the ad service
    /// </summary>
    [Serializable]
    public class AdNetwork
    {
        /// <summary>
        /// Code of the game on the ad service
        /// </summary>
        [XmlAttribute("AppCode")]
        public String AppCode;

        public List<Network> Networks = new List<Network>();
    }

    /// <summary>
    /// An ad network, named as LoadXML looks for it (admob, revmob, chartboost)
    /// </summary>
    [Serializable]
    public class Network
    {
        [XmlAttribute("Name")]
        public String Name;

        /// <summary>
        /// Set by LoadXML when the network is found in the config
        /// </summary>
        [XmlAttribute("IsInit")]
        public bool IsInit;
    }

    /// <summary>
    /// A social network and its keys
    /// </summary>
    [Serializable]
    public class Media
    {
        /// <summary>
        /// "Facebook" or "Twitter", matched exactly by LoadXML
        /// </summary>
        [XmlAttribute("Plateform")]
        public String Plateform;

        [XmlAttribute("ConsumerKey")]
        public String ConsumerKey;

        [XmlAttribute("ConsumerSecret")]
        public String ConsumerSecret;
    }

    /// <summary>
    /// An in-app product
    /// </summary>
    [Serializable]
    public class Products
    {
        [XmlAttribute("ProductID")]
        public String ProductID;
    }

    /// <summary>
    /// Leaderboards, achievements and missions merged into the player's progress
    /// </summary>
    [Serializable]
    public class GameCenterData
    {
        public List<Leaderboard> Leaderboards = new List<Leaderboard>();
        public List<Achievement> Achievements = new List<Achievement>();
        public List<Mission> Missions = new List<Mission>();
    }

    /// <summary>
    /// Analytics keys
    /// </summary>
    [Serializable]
    public class AnalyticsData
    {
        public String FuseBoxKey;
    }

    /// <summary>
    /// A leaderboard as the config defines it, see Leaderboards.Add
    /// </summary>
    [Serializable]
    public class Leaderboard
    {
        [XmlAttribute("LeaderboardID")]
        public String LeaderboardID;

        [XmlAttribute("RefName")]
        public String RefName;

        [XmlAttribute("MaxScores")]
        public int MaxScores;

        /// <summary>
        /// Exact name of a Leaderboard.LeaderboardType member (Score, Time)
        /// </summary>
        [XmlAttribute("LeaderboardType")]
        public String LeaderboardType;

        /// <summary>
        /// Exact name of a Leaderboard.ShortMethod member (Ascending, Descending)
        /// </summary>
        [XmlAttribute("ShortMethod")]
        public String ShortMethod;
    }

    /// <summary>
    /// An achievement as the config defines it, see Achievements.Add
    /// </summary>
    [Serializable]
    public class Achievement
    {
        [XmlAttribute("ID")]
        public String ID;

        [XmlAttribute("Name")]
        public String Name;

        [XmlAttribute("GoogleAchievementID")]
        public String GoogleAchievementID;
    }

    /// <summary>
    /// A mission as the config defines it, see Missions.Add
    /// </summary>
    [Serializable]
    public class Mission
    {
        [XmlAttribute("Sequence")]
        public int Sequence;

        [XmlAttribute("ID")]
        public String ID;

        [XmlAttribute("Name")]
        public String Name;

        [XmlAttribute("TargetValue")]
        public float TargetValue;

        [XmlAttribute("IsLocked")]
        public bool IsLocked;

        /// <summary>
        /// ID of the mission that unlocks this one; empty when none, so it never matches an
        /// empty MissionReturn
        /// </summary>
        [XmlAttribute("MasterMission")]
        public String MasterMission = string.Empty;
    }
}
