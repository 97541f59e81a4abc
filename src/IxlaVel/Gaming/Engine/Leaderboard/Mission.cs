using System;
using System.Xml.Serialization;
using UnityEngine;

namespace IxlaVel.Gaming.Engine.Leaderboard
{
    /// <summary>
    /// Represents a Individual mission
    /// <para>This type can be XMLSerialized and stored to disk using the XmlSerializer.</para>
    /// </summary>
    [Serializable]
    public class Mission
    {
        #region Members (Public)

        /// <summary>
        /// Sequence of mission
        /// </summary>
        [XmlAttribute("Sequence")]
        public int Sequence;

        /// <summary>
        /// Unique identifier to define a mission
        /// </summary>
        [XmlAttribute("ID")]
        public String ID;

        /// <summary>
        /// name of mission as desire
        /// </summary>
        [XmlAttribute("Name")]
        public String Name;

        /// <summary>
        /// Descriptive progress on the target value
        /// </summary>
        [XmlAttribute("Progress")]
        public float Progress;

        /// <summary>
        /// Value of 100% progress
        /// </summary>
        [XmlAttribute("Target")]
        public float TargetValue;

        /// <summary>
        /// Flag mission is compeleted
        /// </summary>
        [XmlAttribute("Completed")]
        public bool IsCompleted;

        /// <summary>
        /// Flag mission is locked
        /// </summary>
        [XmlAttribute("Locked")]
        public bool IsLocked;
        
        /// <summary>
        /// Master mission name
        /// </summary>
        [XmlAttribute("MasterMission")]
        public string MasterMission;

        #endregion

        #region Constructor

        /// <summary>
        /// XmlSerializer calls this and then sets only the attributes present, so absent strings
        /// stay empty, not null.
        /// </summary>
        public Mission()
        {
            this.SetDefault();
        }

        public Mission(int secuence, string id, string name, float target)
        {
            this.SetDefault();

            this.Sequence = secuence;
            this.Name = name;
            this.ID = id;
            this.TargetValue = target;
        }

        public Mission(int secuence, string id, string name, float target, bool isLocked)
        {
            this.SetDefault();

            this.Sequence = secuence;
            this.Name = name;
            this.ID = id;
            this.TargetValue = target;
            this.IsLocked = isLocked;
        }

        public Mission(int secuence, string id, string name, float target, bool isLocked, string masterMission)
        {
            this.SetDefault();

            this.Sequence = secuence;
            this.Name = name;
            this.ID = id;
            this.TargetValue = target;
            this.IsLocked = isLocked;
            this.MasterMission = masterMission;
        }
        #endregion

        #region Methods (Private)

        /// <summary>
        /// Set default values to manage code easyly
        /// </summary>
        private void SetDefault()
        {
            // IsCompleted and Sequence are not touched here and keep their field defaults, false
            // and 0.
            this.Name = string.Empty;
            this.ID = string.Empty;
            this.Progress = 0f;
            this.TargetValue = 0f;
            this.IsLocked = false;   
            this.MasterMission = string.Empty;
        }
        #endregion

        #region Methods (Public)

        /// <summary>
        /// Store new score if it is ok to ignore if indication if it is not achived or locked
        /// <para><see cref="IsLocked"/></para>
        /// <para><see cref="IsCompleted"/></para> 
        /// <para>other wise gives error </para>
        /// </summary>
        /// <param name="progress">Current Descriptive progress over the Target Value</param>
        public MissionReturn Achived(float progress)
        {

            // The locked and completed checks run before anything is stored, so a rejected call
            // records no progress.
            if (this.IsLocked)
            {
                Debug.LogError("Mission is Locked, you can't make progress on this Mission right now");
                return new MissionReturn(); ;
            }

            if (this.IsCompleted)
            {
                Debug.LogError("You cant achieve it more-than once...");
                return new MissionReturn();
            }

            // Takes the absolute progress, not an increment, clamped to 0..TargetValue.
            this.Progress = Mathf.Clamp(progress, 0f, this.TargetValue);
            // With TargetValue 0 the first accepted call completes the mission, since 0 >= 0.
            if (this.Progress >= this.TargetValue)
            {
                this.IsCompleted = true;
            }

            // Carries the ID only once the mission is completed, so that its sub-missions unlock then.
            return this.IsCompleted ? new MissionReturn(this.ID) : new MissionReturn();
        }
        #endregion
    }
}
