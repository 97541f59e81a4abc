using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
    /// <summary>
    /// The pointer as the engine reads it: the first mouse button (a touch on the device) and
    /// its position in screen pixels.
    /// </summary>
    public static class _IxlaVelInput
    {
        #region Properties (Public)

        public static bool IsTouchDown
        {
            get { return Input.GetMouseButtonDown(0); }
        }

        public static bool IsTouchUp
        {
            get { return Input.GetMouseButtonUp(0); }
        }

        public static bool IsTouchPressed
        {
            get { return Input.GetMouseButton(0); }
        }

        public static Vector2 MousePosition
        {
            get { return new Vector2(Input.mousePosition.x, Input.mousePosition.y); }
        }

        /// <summary>
        /// Where the touch was released this frame; a point no rect holds otherwise.
        /// </summary>
        public static Vector2 TouchUp
        {
            get { return IsTouchUp ? MousePosition : new Vector2(float.MinValue, float.MinValue); }
        }

        #endregion
    }
}
