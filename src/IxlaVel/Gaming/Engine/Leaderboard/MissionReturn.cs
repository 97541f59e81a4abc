using System;

namespace IxlaVel.Gaming.Engine.Leaderboard
{
    /// <summary>
    /// Result of a progress report on a mission, carries the ID whose sub-missions may unlock
    /// </summary>
    public class MissionReturn
    {
        /// <summary>
        /// ID of the mission that the progress completed. The empty result keeps it null, so it matches
        /// no MasterMission (Mission and Config.Mission default those to string.Empty).
        /// </summary>
        public String ID;

        public MissionReturn()
        {

        }

        public MissionReturn(string id)
        {
            this.ID = id;
        }
    }

    /// <summary>
    /// A mission that has just been unlocked, to notify the player
    /// </summary>
    public class UnloackMission
    {
        /// <summary>
        /// ID of unlocked mission
        /// </summary>
        public String ID;

        /// <summary>
        /// Name of unlocked mission
        /// </summary>
        public String Name;

        public UnloackMission(string id, string name)
        {
            this.ID = id;
            this.Name = name;
        }
    }
}
