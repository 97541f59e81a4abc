using UnityEngine;
using System;
using System.Collections.Generic;

namespace IxlaVel.Gaming.Engine
{
    /// <summary>
    /// What a Button's notification carries: the button (Sender), its Data text, its own object
    /// (Container) and the objects the button names for its handler.
    /// </summary>
    public class ButtonEventArgs : EventArgs
    {
        #region Members (Public)

        public MonoBehaviour Sender;
        public string Data;
        public GameObject Container;
        public GameObject ExtraGameObject;
        public List<GameObject> ExtraGameObjects;

        #endregion

        #region Constructors

        public ButtonEventArgs(MonoBehaviour sender, string data, GameObject container)
        {
            Sender = sender;
            Data = data;
            Container = container;
        }

        #endregion
    }
}
