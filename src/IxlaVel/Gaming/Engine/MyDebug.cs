using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
    /// <summary>
    /// The game's logging: hands each message on to Unity's Debug.
    /// </summary>
    public static class MyDebug
    {
        #region Methods (Public)

        public static void Log(object message)
        {
            Debug.Log(message);
        }

        public static void LogError(object message)
        {
            Debug.LogError(message);
        }

        #endregion
    }
}
