// Stand-in for Unity's Input, LocationService, TouchScreenKeyboard and Debug: state the host injects
// through UnityHost, read by the scripts; Debug writes to UnityHost.Log.
using System;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Escape = 27 }
	public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }

	public struct LocationInfo
	{
		public float latitude, longitude;
	}

	public class LocationService
	{
		internal LocationServiceStatus hostStatus = LocationServiceStatus.Running;
		internal bool enabledByUser = true;
		internal LocationInfo data;
		public bool isEnabledByUser { get { return enabledByUser; } }
		public LocationServiceStatus status { get; internal set; }
		public LocationInfo lastData { get { return data; } }
		/// <summary>
		/// The status jumps straight to the host-set value, Running unless changed, where Unity
		/// first reports Initializing.
		/// </summary>
		public void Start() { status = hostStatus; }
		public void Stop() { status = LocationServiceStatus.Stopped; }
	}

	public static class Input
	{
		internal static Vector3 mouse;
		internal static bool pressed, downPending, upPending, down, up;
		internal static KeyCode keyPending = KeyCode.None, key = KeyCode.None;
		static LocationService locationService = new LocationService();

		public static Vector3 mousePosition { get { return mouse; } }
		/// <summary>
		/// Only button 0 is tracked; other buttons always give false here, unlike Unity.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && (pressed || down); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKeyDown(KeyCode k) { return k != KeyCode.None && key == k; }
		public static LocationService location { get { return locationService; } }

		internal static void BeginFrame()
		{
			down = downPending; up = upPending; key = keyPending;
			downPending = upPending = false; keyPending = KeyCode.None;
		}
		internal static void EndFrame() { down = up = false; key = KeyCode.None; }
		internal static void Reset()
		{
			mouse = Vector3.zero; pressed = downPending = upPending = down = up = false; keyPending = key = KeyCode.None;
			locationService = new LocationService();
			TouchScreenKeyboard.current = null;
		}
	}

	public class TouchScreenKeyboard
	{
		internal static TouchScreenKeyboard current;
		public string text;
		public bool active;
		public bool done { get; internal set; }

		public static TouchScreenKeyboard Open(string text)
		{
			return current = new TouchScreenKeyboard { text = text ?? "", active = true };
		}
	}

	public static class Debug
	{
		public static void Log(object message) { UnityHost.Log?.Invoke(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Log("Error: " + message); }
		public static void LogException(Exception exception) { Log("Exception: " + exception); }
	}
}
