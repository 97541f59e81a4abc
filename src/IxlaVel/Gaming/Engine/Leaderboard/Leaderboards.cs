using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using IxlaVel.Gaming.Engine.Config;

namespace IxlaVel.Gaming.Engine.Leaderboard
{
    /// <summary>
    /// Represents a collection of leaderboards in XML format, to store on/download from local/server
    /// <para>This type can be XMLSerialized and stored to disk using the XmlSerializer.</para>
    /// </summary>
    [Serializable, XmlInclude(typeof(Leaderboard)), XmlInclude(typeof(Score))]
    public class Leaderboards
    {
        /// <summary>
        /// Holds instance of custom type to add it for reporting
        /// </summary>
        private Leaderboard lBoard;

        /// <summary>
        /// Collection of Leaderboards
        /// </summary>
        public List<Leaderboard> MyLeaderboards = new List<Leaderboard>();

        #region Constructor

        /// <summary>
        /// XmlSerializer needs this parameterless constructor to rebuild the collection when
        /// loading.
        /// </summary>
        public Leaderboards()
        {

        }
        #endregion
        #region Methods (Public)

        /// <summary>
        /// Add new instance of leaderboard
        /// </summary>
        /// <param name="leaderboardID">Leaderboard ID</param>
        /// <param name="name">Actual Name of Leaderboard</param>
        /// <param name="maxScores">Max Scores</param>
        /// <param name="leaderboardType">Leaderboard Type</param>
        /// <param name="shortMethod">Leaderboard Short Method (Ascending / Descending)</param>
        public void Add(string leaderboardID, string name, int maxScores, LeaderboardType leaderboardType, ShortMethod shortMethod)
        {
            // IDs are unique. Adding an ID that is already present is ignored without a log, and
            // the first board's settings are kept.
            if (!this.IsContains(leaderboardID))
            {
                this.lBoard = new Leaderboard(leaderboardID, name, maxScores, leaderboardType, shortMethod);
                this.MyLeaderboards.Add(this.lBoard);
            }
        }

        /// <summary>
        /// Add new instance of leaderboard
        /// </summary>
        /// <param name="configLeaderboard">Data holds from config file</param>
        public void Add(List<Config.Leaderboard> configLeaderboard)
        {
            // Config entries go through the same ID check, so repeats in the list and boards
            // already loaded are skipped.
            foreach (Config.Leaderboard lb in configLeaderboard)
            {
                // Enum.Parse is case-sensitive and throws ArgumentException when the config string
                // is not an exact member name. Boards added before the failing entry stay in the
                // list.
                if (!this.IsContains(lb.LeaderboardID))
                    this.MyLeaderboards.Add(new Leaderboard(lb.LeaderboardID, lb.RefName, lb.MaxScores,
                        (LeaderboardType)Enum.Parse(typeof(LeaderboardType), lb.LeaderboardType), (ShortMethod)Enum.Parse(typeof(ShortMethod), lb.ShortMethod)));
            }
        }

        /// <summary>
        /// Report score for assigned leaderboard
        /// </summary>
        /// <param name="leaderboardID">Leaderboard ID</param>
        /// <param name="userName">User name</param>
        /// <param name="score">Player Score</param>
        public void Report(string leaderboardID, string userName, float score)
        {
            // The board is kept in the private lBoard field, which XmlSerializer does not write.
            // It only holds the last board looked up.
            if (this.IsContains(leaderboardID))
            {
                this.lBoard = Get(leaderboardID);
            }
            else
            {
                MyDebug.LogError("Leaderboards::Report => leaderboard: " + leaderboardID + " does not exsits..");
                return;
            }

            if (this.lBoard != null)
                this.lBoard.AddBestScore(userName, score);
        }

        /// <summary>
        /// Report score for assigned leaderboard
        /// </summary>
        /// <param name="leaderboardID">Leaderboard ID</param>
        /// <param name="userName">User name</param>
        /// <param name="timeDuration">Time Duration</param>
        public void Report(string leaderboardID, string userName, TimeSpan timeDuration)
        {
            // Times are stored as TimeSpan text. AddBestTime always sorts with TimeSpan.Parse,
            // whatever the board's type, so time reports belong only on Time boards.
            if (this.IsContains(leaderboardID))
            {
                this.lBoard = Get(leaderboardID);
            }
            else
            {
                MyDebug.LogError("Leaderboards::Report => leaderboard: " + leaderboardID + " does not exsits..");
                return;
            }

            if (this.lBoard != null)
                this.lBoard.AddBestTime(userName, timeDuration);
        }

        /// <summary>
        /// Get all scores of applied leaderboard
        /// </summary>
        /// <param name="leaderboardID">Leaderboard identifier</param>
        /// <param name="socreDetail">Score data according to index (easy loop) eg: 1 -> 0 = playername, 1 = score, 2 = index</param>
        public bool GetScores(string leaderboardID, out string[] socreDetail)
        {
            bool found = false;
            // On a missing ID the caller still gets three empty strings, never null, along with
            // false.
            socreDetail = new string[] { String.Empty, String.Empty, String.Empty };

            if (this.IsContains(leaderboardID))
            {
                this.lBoard = Get(leaderboardID);
                // GetBestScore replaces the array with the board's three text columns.
                this.lBoard.GetBestScore(out socreDetail);
                found = true;
            }
            else
            {
                MyDebug.LogError("Leaderboards::GetScores => leaderboard: " + leaderboardID + " does not exsits..");
                found = false;
            }

            return found;
        }

        /// <summary>
        /// Reset score for applied leaderboard
        /// </summary>
        /// <param name="leaderboardID">Leaderboard identifier</param>
        public void ResetScores(string leaderboardID)
        {
            if (this.IsContains(leaderboardID))
            {
                this.lBoard = Get(leaderboardID);
                this.lBoard.ResetScore();
            }
            else
            {
                MyDebug.LogError("Leaderboards::ResetScores => leaderboard: " + leaderboardID + " does not exsits..");
            }
        }

        /// <summary>
        /// Reset score of all leaderboards
        /// </summary>
        public void ResetAllScores()
        {
            // Boards and their settings stay; only their score lists are emptied.
            foreach (Leaderboard lBordInstance in this.MyLeaderboards)
            {
                lBordInstance.ResetScore();
            }
        }
        #endregion

        #region Methods (Private)

        /// <summary>
        /// Get specific leaderboard instance
        /// </summary>
        /// <param name="leaderboardID">Leaderboard ID</param>
        /// <returns>Returns leaderboard instance</returns>
        Leaderboard Get(string leaderboardID)
        {
            // Returns null when no board has the ID. The public callers check IsContains first, so
            // they never get null here.
            Leaderboard leaderboard = null;

            foreach (Leaderboard leaderboardIns in this.MyLeaderboards)
            {
                // Exact, case-sensitive string comparison.
                if (leaderboardIns.ID == leaderboardID)
                {
                    leaderboard = leaderboardIns;
                    break;
                }
            }

            return leaderboard;
        }

        /// <summary>
        /// Check list looks up for leaderboardID provided
        /// </summary>
        /// <param name="leaderboardID">Identifier of leaderboard</param>
        /// <returns>Returns boolean type value, either true or false</returns>
        bool IsContains(string leaderboardID)
        {
            bool found = false;
            foreach (Leaderboard board in this.MyLeaderboards)
            {
                if (board.ID == leaderboardID)
                {
                    found = true;
                    break;
                }
            }

            return found;
        }
        #endregion

    }

    /// <summary>
    /// Represents a individual leaderboard instance in XML format, to store on/download from local/server
    /// <para>This type can be XMLSerialized and stored to disk using the XmlSerializer.</para>
    /// </summary>
    [Serializable, XmlInclude(typeof(Score))]
    public class Leaderboard
    {
        #region Members (Public)

        /// <summary>
        /// Leaderboard Identifier, It can be short code or guid of it.
        /// </summary>
        [XmlAttribute("ID")]
        public String ID;

        /// <summary>
        /// Actual name to define leaderboard instance
        /// </summary>
        [XmlAttribute("Name")]
        public String Name;

        /// <summary>
        /// Max no of scores to store
        /// </summary>
        [XmlAttribute("MaxScores")]
        public int MaxScoresToStore;

        /// <summary>
        /// Type of Leaderboard holds scores or Time wise, it can hold any time in a single board
        /// </summary>
        [XmlAttribute("Type")]
        public LeaderboardType BoradType;

        /// <summary>
        /// Mehtod by which scores are sorted in the leaderboard.
        /// </summary>
        [XmlAttribute("Short")]
        public ShortMethod ShortSystem;

        /// <summary>
        /// Holds list of available scores of this leaderboard
        /// </summary>
        public List<Score> Scores = new List<Score>();

        #endregion

        #region Constructor

        /// <summary>
        /// Parameterless constructor needed by XmlSerializer.
        /// </summary>
        public Leaderboard()
        {

        }

        /// <summary>
        /// Defaults to an unnamed Score board sorted Ascending.
        /// </summary>
        public Leaderboard(string leaderboardID, int maxNoScoresToStore)
            : this(leaderboardID, string.Empty, maxNoScoresToStore, LeaderboardType.Score, ShortMethod.Ascending)
        {
        }

        public Leaderboard(string leaderboardID, int maxNoScoresToStore, LeaderboardType type, ShortMethod shortMethod)
            : this(leaderboardID, string.Empty, maxNoScoresToStore, type, shortMethod)
        {
        }

        public Leaderboard(string leaderboardID, string name, int maxNoScoresToStore, LeaderboardType type, ShortMethod shortMethod)
        {
            this.Scores = new List<Score>();
            this.ID = leaderboardID;
            this.Name = name;
            this.MaxScoresToStore = maxNoScoresToStore;
            this.BoradType = type;
            this.ShortSystem = shortMethod;
        }

        #endregion

        #region Methods (Public)

        /// <summary>
        /// Sort scores 
        /// <para>sorting actually managed by</para>
        /// <para>1. Leaderboard type (Time or Score)</para>
        /// <para>2. ShortMethod (Ascending/Descending)</para>
        /// <para>Optional</para>
        /// <para>3. Maximum Scores to store</para>
        /// </summary>
        public void SortScore()
        {
            // An unknown type skips sorting, but the list is still trimmed below.
            switch (this.BoradType)
            {
                case LeaderboardType.Score:
                    ShortBestScore();
                    break;
                case LeaderboardType.Time:
                    ShortBestTime();
                    break;
                default:
                    break;
            }

            // Trimming after sorting keeps the first MaxScoresToStore entries in sort order.
            RemoveExtraScore(this.MaxScoresToStore);
        }

        /// <summary>
        /// Add the score under this perticular leaderboard
        /// </summary>
        /// <param name="name">Name of the player of the score</param>
        /// <param name="bestScore">Score amount</param>
        public void AddBestScore(string name,float bestScore)
        {
            // The float is kept as its ToString() text and read back with float.Parse when
            // sorting.
            this.Scores.Add(new Score(name, bestScore.ToString()));
            this.SortScore();
        }

        /// <summary>
        /// Add the time under this perticular leaderboard
        /// </summary>
        /// <param name="name">Name of the player of the Time</param>
        /// <param name="bestTime">Time Duration</param>
        public void AddBestTime(string name, TimeSpan bestTime)
        {
            // Kept as TimeSpan.ToString() text, which TimeSpan.Parse reads back. Sorted as
            // times, then trimmed to MaxScoresToStore as SortScore does.
            this.Scores.Add(new Score(name, bestTime.ToString()));
            this.ShortBestTime();
            this.RemoveExtraScore(this.MaxScoresToStore);
        }

        /// <summary>
        /// Reset the leaderboard records 
        /// </summary>
        public void ResetScore()
        {
            this.Scores.Clear();
        }

        /// <summary>
        /// Return one by one score of player's one by one out
        /// </summary>
        /// <param name="scoreDetail">Return array holds scores</param>
        public void GetBestScore(out string[] scoreDetail)
        {
            // Builds three parallel columns, each entry ending in '\n': [0] names, [1] scores, [2]
            // ranks. For Ann 120 and Bob 95 the result is "Ann\nBob\n", "120\n95\n", "1.\n2.\n".
            int count = 0;
            scoreDetail = new string[3] { string.Empty, string.Empty, string.Empty }; ;
            foreach (Score s in this.Scores)
            {
                count++;
                scoreDetail[2] = scoreDetail[2] + count + "." + '\n';
                // Names over 9 characters are shown cut to their first 9; the stored Score keeps
                // its whole name.
                string name = s.Name;
                if (name.Length > 9)
                {
                    name = name.Substring(0, 9);
                }
                scoreDetail[0] = scoreDetail[0] + name + '\n';
                scoreDetail[1] = scoreDetail[1] + s.BestScore + '\n';
            }
        }

        #endregion

        #region Methods (Private)

        /// <summary>
        /// Short list of scores of time basis
        /// </summary>
        private void ShortBestTime()
        {
            // Exchange sort: after pass i, position i holds the best of the remaining entries.
            // Every comparison parses both strings, and equal values are never swapped.
            for (int i = 0; i < this.Scores.Count; i++)
            {
                for (int j = i + 1; j < this.Scores.Count; j++)
                {
                    if (this.ShortSystem == ShortMethod.Descending)
                    {
                        // Descending puts the longest time first; Ascending, below, puts the
                        // shortest first.
                        if (TimeSpan.Parse(this.Scores[i].BestScore) < TimeSpan.Parse(this.Scores[j].BestScore))
                        {
                            Score sc = this.Scores[i];
                            this.Scores[i] = this.Scores[j];
                            this.Scores[j] = sc;
                        }
                    }
                    if (this.ShortSystem == ShortMethod.Ascending)
                    {
                        if (TimeSpan.Parse(this.Scores[i].BestScore) > TimeSpan.Parse(this.Scores[j].BestScore))
                        {
                            Score sc = this.Scores[i];
                            this.Scores[i] = this.Scores[j];
                            this.Scores[j] = sc;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Short list of scores of integer basis
        /// </summary>
        private void ShortBestScore()
        {
            // Same exchange sort on float values. Ascending puts the lowest score first;
            // Descending puts the highest first.
            for (int i = 0; i < this.Scores.Count; i++)
            {
                for (int j = i + 1; j < this.Scores.Count; j++)
                {
                    if (this.ShortSystem == ShortMethod.Ascending)
                    {
                        if (float.Parse(this.Scores[i].BestScore) > float.Parse(this.Scores[j].BestScore))
                        {
                            Score sc = this.Scores[i];
                            this.Scores[i] = this.Scores[j];
                            this.Scores[j] = sc;
                        }
                    }
                    if (this.ShortSystem == ShortMethod.Descending)
                    {
                        if (float.Parse(this.Scores[i].BestScore) < float.Parse(this.Scores[j].BestScore))
                        {
                            Score sc = this.Scores[i];
                            this.Scores[i] = this.Scores[j];
                            this.Scores[j] = sc;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Remove extra scores which is not require at the moment
        /// </summary>
        /// <param name="maxItemsInList">Numbers of scoreboard items to store</param>
        private void RemoveExtraScore(int maxItemsInList)
        {
            // Example: 12 entries with a cap of 10 removes the 2 at indexes 10 and 11. A cap of 0
            // empties the list. A negative cap passes this test and makes RemoveRange throw
            // ArgumentOutOfRangeException.
            if (this.Scores.Count > maxItemsInList)
            {
                this.Scores.RemoveRange(maxItemsInList, this.Scores.Count - maxItemsInList);
            }
        }

        #endregion

    }
}
