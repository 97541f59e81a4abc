using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using IxlaVel.Gaming.Engine.Config;

namespace IxlaVel.Gaming.Engine.Leaderboard
{
    /// <summary>
    /// Stores a collection of missions
    /// <para>This type can be XMLSerialized and stored to disk using the XmlSerializer.</para>
    /// </summary>
    [Serializable, XmlInclude(typeof(Mission))]
    public class Missions
    {
        /// <summary>
        /// Collections of missions holder
        /// </summary>
        public List<Mission> MyMission = new List<Mission>();

        /// <summary>
        /// Initializes a new instance of the <see cref="Missions"/> class.
        /// </summary>
        public Missions()
        {
        }

        /// <summary>
        /// Loads config missions with the same duplicate-ID rule as Add.
        /// </summary>
        public Missions(List<Config.Mission> configMission)
        {
            this.Add(configMission);
        }
        #region Methods(Public)

        /// <summary>
        /// Check entery is exsits or not
        /// </summary>
        /// <param name="id">ID of desire mission</param>
        /// <returns>Returns status based on result of operation.</returns>
        public bool IsContains(string id)
        {
            bool found = false;

            foreach (Mission item in this.MyMission)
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
        /// Get instance of all assigned iin missions
        /// </summary>
        /// <param name="id">ID of desire mission</param>
        /// <returns>Contains instance of Mission</returns>
        public Mission Get(string id)
        {
            Mission mission = null;
            // Logs and returns null when the ID is absent.
            if (!this.IsContains(id))
                Debug.LogError("Mission ID: " + id + " not exsits...");
            else
            {
                foreach (Mission item in this.MyMission)
                {
                    if (item.ID == id)
                    {
                        mission = item;
                        break;
                    }
                }
            }

            return mission;

        }

        /// <summary>
        /// Blukload for missions
        /// </summary>
        /// <param name="configMission">Collection of missions</param>
        public void Add(List<Config.Mission> configMission)
        {
            foreach (Config.Mission item in configMission)
            {
                // The first mission with a given ID wins; later config entries with that ID are
                // dropped silently.
                if (!this.IsContains(item.ID))
                    this.MyMission.Add(new Mission(item.Sequence, item.ID, item.Name, item.TargetValue, item.IsLocked, item.MasterMission));
            }

            
        }

        /// <summary>
        /// Add new missions in collection
        /// </summary>
        /// <param name="sequence">Mission secuence to identify mission more accurately</param>
        /// <param name="id">Identifier that uniquely define mission</param>
        /// <param name="name">Mission name</param>
        /// <param name="progress">Mission progress</param>
        public void Add(int sequence, string id, string name, float progress)
        {
            // The fourth argument is passed to the constructor's target parameter, so it becomes
            // TargetValue, not Progress.
            if (!this.IsContains(id))
                this.MyMission.Add(new Mission(sequence, id, name, progress));            
            else
                Debug.LogError("Mission ID: " + id + " already exsits...");
        }

        /// <summary>
        /// Update progress of perticular mission
        /// </summary>
        /// <param name="id">Mission id to which to update target progress</param>
        /// <param name="progress">Progress</param>
        public void Report(string id, float progress)
        {

            // Zero is accepted and adds nothing; only negative steps are rejected.
            if (progress < 0)
            {
                Debug.LogError("Invalid Complete percent for mission, allowed only positive value");
                return;
            }

            if (!this.IsContains(id))
            {
                Debug.LogError("Mission ID: " + id + " does not exsits...");
                return;
            }

            Mission m = this.Get(id);
            // Progress is an increment added to the stored value and capped at the target.
            // Example: Progress 3, report 4, target 5 gives 5.
            float newProgress = m.Progress + progress;
            newProgress = Mathf.Clamp(newProgress, 0, m.TargetValue);
            MissionReturn missionReturn = m.Achived(newProgress);
            // The list of unlocked missions returned here is not used by Report.
            UnlockSubMission(missionReturn);

        }

        /// <summary>
        /// Unlock submission of master mission if achived, You can get all unlocked missions in list to notify player
        /// </summary>
        /// <param name="missionReturn">Mission Return Instance</param>
        /// <returns>Unlocked missions list.</returns>
        public List<UnloackMission> UnlockSubMission(MissionReturn missionReturn)
        {
            List<UnloackMission> returnData = new List<UnloackMission>();
            foreach (Mission mission in this.MyMission)
            {
                // Children are the missions whose MasterMission equals the ID carried back from
                // Achived.
                if (mission.MasterMission == missionReturn.ID)
                {
                    mission.IsLocked = false;
                    returnData.Add(new UnloackMission(mission.ID, mission.Name));
                    Debug.LogError("Mission: " + mission.ID + " is Unlocked....");
                }
            }
            return returnData;
        }
        #endregion
    }
}
