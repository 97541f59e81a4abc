using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using IxlaVel.Gaming.Engine.Config;

namespace IxlaVel.Gaming.Engine.Leaderboard
{
    /// <summary>
    /// Stores a collection of achievements
    /// <para>This type can be XMLSerialized and stored to disk using the XmlSerializer.</para>
    /// </summary>
    [Serializable, XmlInclude(typeof(Achievement))]
    public class Achievements
    {
        /// <summary>
        /// Collections of achievements holder
        /// </summary>
        public List<Achievement> MyAchivement = new List<Achievement>();

        /// <summary>
        /// Initializes a new instance of the <see cref="Achievements"/> class.
        /// </summary>
        public Achievements()
        {
        }

        #region Methods(Public)

        /// <summary>
        /// Check entery is exsits or not
        /// </summary>
        /// <param name="id">ID of desire achievement</param>
        /// <returns>Returns status based on result of operation.</returns>
        public bool IsContains(string id)
        {
            bool found = false;

            foreach (Achievement item in this.MyAchivement)
            {
                // Exact, case-sensitive ID match.
                if (item.ID == id)
                {
                    found = true;
                    break;
                }
            }

            return found;
        }

        /// <summary>
        /// Get instance of assigned achievement
        /// </summary>
        /// <param name="id">ID of desire achievement</param>
        /// <returns>Contains instance of Achievement</returns>
        public Achievement Get(string id)
        {
            Achievement achievement = null;
            // Logs and returns null when the ID is absent.
            if (!this.IsContains(id))
                MyDebug.LogError("Achievement ID: " + id + " not exsits...");
            else
            {
                foreach (Achievement item in this.MyAchivement)
                {
                    if (item.ID == id)
                    {
                        achievement = item;
                        break;
                    }
                }
            }

            return achievement;
        }

        /// <summary>
        /// Blukload for achievements
        /// </summary>
        /// <param name="configAchievement">Collection of achievements</param>
        public void Add(List<Config.Achievement> configAchievement)
        {
            foreach (Config.Achievement item in configAchievement)
            {
                // The first achievement with a given ID wins, so saved progress is kept and later
                // config entries with that ID are dropped silently.
                if (!this.IsContains(item.ID))
                    this.MyAchivement.Add(new Achievement(item.ID, item.Name, item.GoogleAchievementID));
            }
        }

        /// <summary>
        /// Report progress of perticular achievement
        /// </summary>
        /// <param name="id">Achievement id</param>
        /// <param name="percent">Percent complete, 100 completes it</param>
        public void Report(string id, float percent)
        {
            if (percent < 0)
            {
                MyDebug.LogError("Invalid Complete percent for achievement, allowed only positive value");
                return;
            }

            if (!this.IsContains(id))
            {
                MyDebug.LogError("Achievement ID: " + id + " does not exsits...");
                return;
            }

            Achievement a = this.Get(id);
            // An achievement is completed once only; a partial percent is not kept.
            if (a.IsCompletedOnce)
            {
                MyDebug.LogError("You cant achieve it more-than once...");
                return;
            }

            if (percent >= 100f)
                a.IsCompletedOnce = true;
        }

        /// <summary>
        /// Check achievement is completed
        /// </summary>
        /// <param name="id">Achievement id</param>
        /// <returns>True when it exsits and is completed</returns>
        public bool IsAchieved(string id)
        {
            return this.IsContains(id) && this.Get(id).IsCompletedOnce;
        }
        #endregion
    }
}
