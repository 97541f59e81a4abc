using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace IxlaVel.Gaming.Engine
{
    /// <summary>
    /// The rotating menu: its ChildRotation items sit on TouchPositions around it, and the item at
    /// TouchPositions[TouchPosition] is the selected one. An item tapped off that spot sends
    /// Rotate with its DegreeSteps entry, which turns the items around the menu's centre.
    /// </summary>
    public class SuperRidesMenu : MonoBehaviour
    {
        #region Members (Public)

        public Vector3[] TouchPositions;     // World spots the items can stand on
        public int[] DegreeSteps;            // Turn that brings the item at each spot to the selected one
        public int TouchPosition;            // Index of the selected spot
        public bool IsDistBaseSize;          // Items shrink with their distance from the selected spot
        public float SelectedScale = 1f;
        public float RegularScale = 1f;
        public bool IsReplaceTitle;          // The selected item's name becomes the title text

        #endregion

        #region Methods (MonoBehaviour)

        void Start()
        {
            // Items register their draw callbacks in their own Start, so the first draw waits a
            // frame.
            StartCoroutine(Redraw());
        }

        #endregion

        #region Methods (Private)

        /// <summary>
        /// Turns the menu by degrees (counter-clockwise): every item moves around the centre and
        /// is drawn again from the next frame, once the tap that turned it has ended.
        /// </summary>
        void Rotate(int degrees)
        {
            Call(GameEngine.ResetRects);

            float cos = (float)Math.Cos(degrees * Math.PI / 180);
            float sin = (float)Math.Sin(degrees * Math.PI / 180);
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform item = transform.GetChild(i);
                Vector3 p = item.localPosition;
                item.localPosition = new Vector3(p.x * cos - p.y * sin, p.x * sin + p.y * cos, p.z);
            }

            StartCoroutine(Redraw());
        }

        IEnumerator Redraw()
        {
            yield return null;
            Call(GameEngine.DrawRects);
        }

        /// <summary>
        /// Calls each callback whose item still exists; those of destroyed items are dropped.
        /// </summary>
        static void Call(List<Action> callbacks)
        {
            callbacks.RemoveAll(callback => (callback.Target as UnityEngine.Object) == null);
            foreach (Action callback in callbacks.ToArray())
            {
                callback();
            }
        }

        #endregion
    }
}
