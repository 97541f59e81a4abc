// Host-facing part of the Unity stand-in (not a Unity API): the example host and the tests use it to
// register scene builders, run frames and inject input, screen size, data folder and device state.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class UnityHost
	{
		public static void Reset()
		{
			Engine.Reset();
			Physics.Reset();
			Time.Reset();
			Input.Reset();
			Application.Reset();
			Resources.Reset();
			PlayerPrefs.Reset();
			Handheld.lastMovie = null;
		}

		public static void RegisterScene(string name, Action build) { Application.scenes[name] = build; }

		public static void LoadScene(string name)
		{
			Application.LoadLevel(name);
			Application.LoadPending();
		}

		/// <summary>Takes the object out of the scene (no updates, not found, not destroyed by loads); Instantiate copies it as an active object.</summary>
		public static void MakePrefab(GameObject gameObject) { Engine.MakePrefab(gameObject); }

		public static void Frame(float deltaTime = 0.02f) { Engine.Frame(deltaTime); }

		public static void Run(float seconds, float deltaTime = 0.02f)
		{
			double end = Time.realT + seconds - 1e-6;
			while (Time.realT < end) Frame(deltaTime);
		}

		public static void MouseDown(float x, float y) { Input.mouse = new Vector3(x, y, 0); Input.pressed = true; Input.downPending = true; }
		public static void MouseMove(float x, float y) { Input.mouse = new Vector3(x, y, 0); }
		public static void MouseUp() { Input.pressed = false; Input.upPending = true; }
		public static void Key(KeyCode key) { Input.keyPending = key; }

		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }

		public static string PersistentDataPath
		{
			get { return Application.persistentDataPath; }
			set { Application.persistentDataPath = value; PlayerPrefs.Reset(); }
		}

		public static NetworkReachability Reachability
		{
			get { return Application.internetReachability; }
			set { Application.internetReachability = value; }
		}

		public static void SetLocation(LocationServiceStatus status, float latitude, float longitude, bool enabledByUser)
		{
			var l = Input.location;
			l.hostStatus = status;
			l.enabledByUser = enabledByUser;
			l.data = new LocationInfo { latitude = latitude, longitude = longitude };
			if (l.status != LocationServiceStatus.Stopped) l.status = status;
		}

		public static void KeyboardType(string text) { if (TouchScreenKeyboard.current != null) TouchScreenKeyboard.current.text = text; }
		public static void KeyboardDone()
		{
			var k = TouchScreenKeyboard.current;
			if (k != null) { k.done = true; k.active = false; }
		}

		public static void ApplicationPause(bool paused) { Engine.ApplicationPause(paused); }

		public static bool QuitCalled { get { return Application.quit; } }
		public static List<string> OpenedUrls { get { return Application.urls; } }
		public static IEnumerable<GameObject> Objects { get { return Engine.objects.ToList(); } }
		public static Action<string> Log { get; set; }
	}
}
