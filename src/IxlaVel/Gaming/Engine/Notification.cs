using UnityEngine;
using System;

namespace IxlaVel.Gaming.Engine
{
    /// <summary>
    /// A message NotificationCentre hands to the observers of its name: who sent it and the
    /// arguments (ButtonEventArgs, MenuEventArgs or none) their method receives.
    /// </summary>
    public class Notification
    {
        #region Members (Public)

        public Component Sender;
        public string Name;
        public EventArgs Data;

        #endregion

        #region Constructors

        public Notification(Component sender, string name)
            : this(sender, name, null)
        {
        }

        public Notification(Component sender, string name, EventArgs data)
        {
            Sender = sender;
            Name = name;
            Data = data;
        }

        #endregion
    }
}
