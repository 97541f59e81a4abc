using System;
using IxlaVel.Gaming.Engine.Leaderboard;

namespace IxlaVel.Gaming.Engine
{
    /// <summary>
    /// The player's progress and settings, saved by _PGS under the profile's e-mail
    /// <para>This type can be XMLSerialized and stored to disk using the XmlSerializer.</para>
    /// </summary>
    [Serializable]
    public class PlayerPreferance
    {
        #region Members (Public)

        /// <summary>
        /// Version of the game that last saved this progress, compared with GS.APPLICATION_VERSION
        /// </summary>
        public float AppVersion;

        /// <summary>
        /// True until the first signed-in start has paid its welcome coins
        /// </summary>
        public bool IsFirstTimeLogin;

        public float Coins;

        /// <summary>
        /// Day of last play, for the daily bonus
        /// </summary>
        public DateTime LastPlayedDate;

        public int ConsecutiveDays;

        /// <summary>
        /// One flag for each of the seven daily-bonus days
        /// </summary>
        public bool[] isBounsCollected;

        public Leaderboards LocalLeaderboards;
        public Achievements LocalAchievements;
        public Missions LocalMissions;

        public bool IsSFX;
        public bool IsMusic;
        public float SFXVolume;
        public float MusicVolume;

        /// <summary>
        /// False once remove-ads is bought
        /// </summary>
        public bool IsShowAds;

        public bool IsAleradyRated;

        /// <summary>
        /// Time of the last paid share, as DateTime.ToString() text that DateTime.Parse reads
        /// </summary>
        public string ShareTime;

        /// <summary>
        /// True once the tutorial has been played
        /// </summary>
        public bool IsFirstTimePlay;

        #endregion

        #region Constructor

        /// <summary>
        /// A new player's progress. XmlSerializer calls this too, then sets what was saved.
        /// </summary>
        public PlayerPreferance()
        {
            this.SetDefaults();
        }
        #endregion

        #region Methods (Public)

        /// <summary>
        /// Empties leaderboards, achievements and missions; GS.ResetScore adds the config ones
        /// again.
        /// </summary>
        public void ResetLeaderbords()
        {
            this.LocalLeaderboards = new Leaderboards();
            this.LocalAchievements = new Achievements();
            this.LocalMissions = new Missions();
        }

        /// <summary>
        /// Sound and music on at full volume
        /// </summary>
        public void ResetSttings()
        {
            this.IsSFX = true;
            this.IsMusic = true;
            this.SFXVolume = 1f;
            this.MusicVolume = 1f;
        }

        /// <summary>
        /// Everything back to a new player's values
        /// </summary>
        public void SetDefaults()
        {
            this.AppVersion = 0f;
            this.IsFirstTimeLogin = true;
            this.Coins = 0f;
            this.LastPlayedDate = DateTime.MinValue;
            this.ConsecutiveDays = 0;
            this.isBounsCollected = new bool[7];
            this.IsShowAds = true;
            this.IsAleradyRated = false;
            // Long enough ago that the first share pays at once.
            this.ShareTime = DateTime.MinValue.ToString();
            this.IsFirstTimePlay = false;
            this.ResetLeaderbords();
            this.ResetSttings();
        }
        #endregion
    }

    /// <summary>
    /// In-app purchase data saved by _PGS under "ExtraInfo"; nothing is kept in it yet
    /// <para>This type can be XMLSerialized and stored to disk using the XmlSerializer.</para>
    /// </summary>
    [Serializable]
    public class InAppInfo
    {
        public InAppInfo()
        {
        }
    }
}
