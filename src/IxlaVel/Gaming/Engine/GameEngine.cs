using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace IxlaVel.Gaming.Engine
{
    /// <summary>
    /// The engine's shared state and helpers: the input layer buttons answer on, the internet
    /// check, XML save data, pausing and the redraw lists of the rotating menu.
    /// </summary>
    public static class GameEngine
    {
        #region Members (Public)

        // Buttons answer only while one of their Layer entries equals this.
        public static string CurrentLayer = "Base";
        public static bool IsBGPaused = false;
        public static bool IsSFXPaused = false;
        // Callbacks of the rotating menu's items: redraw the item, and clear its tap rect.
        public static List<Action> DrawRects = new List<Action>();
        public static List<Action> ResetRects = new List<Action>();

        #endregion

        #region Members (Private)

        private const string PLAYER_DATA_PREFIX = "PlayerData_";
        private const string PLAYER_DATA_EXTENSION = ".dat";

        #endregion

        #region Methods (Public)

        public static bool IsInternetConnection()
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }

        public static string Serialize(Type type, object data, SerializationType serializationType)
        {
            string result = null;
            switch (serializationType)
            {
                case SerializationType.XML:
                    // XmlSerializer encodes names with spaces ("Created On" is written
                    // Created_x0020_On) and decodes them on reading.
                    XmlSerializer serializer = new XmlSerializer(type);
                    using (StringWriter writer = new StringWriter())
                    {
                        serializer.Serialize(writer, data);
                        result = writer.ToString();
                    }
                    break;
            }
            return result;
        }

        public static object Deserialize(Type type, string data, SerializationType serializationType)
        {
            object result = null;
            switch (serializationType)
            {
                case SerializationType.XML:
                    XmlSerializer serializer = new XmlSerializer(type);
                    using (StringReader reader = new StringReader(data))
                    {
                        result = serializer.Deserialize(reader);
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Keeps the text in a file under the persistent data folder. The name is put between a
        /// fixed prefix and extension, so the empty name of a guest gives "PlayerData_.dat".
        /// </summary>
        public static bool SavePlayerData(string name, string data)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(PlayerDataPath(name), data);
            return true;
        }

        /// <summary>
        /// False, with empty data, when nothing was saved under the name.
        /// </summary>
        public static bool LoadPlayerData(string name, out string data)
        {
            data = string.Empty;
            string path = PlayerDataPath(name);
            if (!File.Exists(path))
                return false;

            data = File.ReadAllText(path);
            return true;
        }

        /// <summary>
        /// Copies every entry into the target under prefix + key; a nested dictionary (such as
        /// Facebook's "picture" → "data") becomes a Dictionary&lt;string, object&gt; of its own.
        /// </summary>
        public static void ReGenHashTableData(IDictionary source, ref Dictionary<string, object> target, string prefix)
        {
            foreach (DictionaryEntry entry in source)
            {
                object value = entry.Value;
                if (value is IDictionary)
                {
                    Dictionary<string, object> nested = new Dictionary<string, object>();
                    ReGenHashTableData((IDictionary)value, ref nested, string.Empty);
                    value = nested;
                }
                target[prefix + entry.Key.ToString()] = value;
            }
        }

        /// <summary>
        /// Stops scaled time and the sound effects; the background music too when pauseBG is set.
        /// </summary>
        public static void PauseGame(bool pauseBG)
        {
            Time.timeScale = 0f;
            IsSFXPaused = true;
            IsBGPaused = pauseBG;
        }

        public static void UnPauseGame()
        {
            Time.timeScale = 1f;
            IsSFXPaused = false;
            IsBGPaused = false;
        }

        /// <summary>
        /// Waits in real time, so it also ends while the game is paused (Time.timeScale 0).
        /// </summary>
        public static IEnumerator Wait(float seconds)
        {
            float start = Time.realtimeSinceStartup;
            while (Time.realtimeSinceStartup < start + seconds)
                yield return null;
        }

        /// <summary>
        /// The screen rect (pixels, origin bottom left like Input.mousePosition) covered by a
        /// unit quad at the transform, scaled by its own and its parents' scales.
        /// </summary>
        public static Rect GetBoundingRect(Transform transform, Camera camera)
        {
            Vector3 scale = transform.localScale;
            for (Transform parent = transform.parent; parent != null; parent = parent.parent)
            {
                scale = new Vector3(scale.x * parent.localScale.x, scale.y * parent.localScale.y, scale.z * parent.localScale.z);
            }

            Vector3 half = new Vector3(Mathf.Abs(scale.x) / 2f, Mathf.Abs(scale.y) / 2f, 0f);
            Vector3 a = camera.WorldToScreenPoint(transform.position - half);
            Vector3 b = camera.WorldToScreenPoint(transform.position + half);

            return new Rect(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Abs(b.x - a.x), Mathf.Abs(b.y - a.y));
        }

        #endregion

        #region Methods (Private)

        private static string PlayerDataPath(string name)
        {
            return Path.Combine(Application.persistentDataPath, PLAYER_DATA_PREFIX + name + PLAYER_DATA_EXTENSION);
        }

        #endregion
    }
}
