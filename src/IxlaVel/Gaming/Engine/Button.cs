using UnityEngine;
using System;
using System.Collections.Generic;

namespace IxlaVel.Gaming.Engine
{
    /// <summary>
    /// A tappable object: pressed on its own collider it posts "scaleDown", on release "scaleUp",
    /// and when the release is on it too, its NotificationName, each with its ButtonEventArgs.
    /// It answers only while one of its Layer entries is GameEngine.CurrentLayer and it is not
    /// disabled.
    /// </summary>
    public class Button : MonoBehaviour
    {
        #region Members (Public)

        public string NotificationName = string.Empty;
        public string Data = string.Empty;
        public GameObject ExtraGameObject;
        public List<GameObject> ExtraGameObjects = new List<GameObject>();
        public string[] Layer = new string[] { "Base" };
        public bool IsSelected;
        public bool IsDisabled;

        #endregion

        #region Members (Private)

        private bool isPressed = false;

        #endregion

        #region Methods (MonoBehaviour)

        void Update()
        {
            if (Input.GetMouseButtonDown(0) && IsActive() && IsHit())
            {
                isPressed = true;
                NotificationCentre.PostNotification(new Notification(this, "scaleDown", GetEventArgs()));
            }

            if (Input.GetMouseButtonUp(0) && isPressed)
            {
                isPressed = false;
                NotificationCentre.PostNotification(new Notification(this, "scaleUp", GetEventArgs()));

                // A tap is a press and a release on the same button.
                if (IsActive() && IsHit())
                {
                    NotificationCentre.PostNotification(new Notification(this, NotificationName, GetEventArgs()));
                }
            }
        }

        #endregion

        #region Methods (Private)

        private bool IsActive()
        {
            return !IsDisabled && Array.IndexOf(Layer, GameEngine.CurrentLayer) >= 0;
        }

        /// <summary>
        /// The nearest collider under the pointer, seen from the main camera, is this button's.
        /// </summary>
        private bool IsHit()
        {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            return Physics.Raycast(ray, out hit, 1000) && hit.collider.gameObject == gameObject;
        }

        private ButtonEventArgs GetEventArgs()
        {
            ButtonEventArgs args = new ButtonEventArgs(this, Data, gameObject);
            args.ExtraGameObject = ExtraGameObject;
            args.ExtraGameObjects = ExtraGameObjects;
            return args;
        }

        #endregion
    }
}
