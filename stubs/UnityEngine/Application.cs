// Stand-in for Unity's Application (scene loading through builders the host registers, Quit/OpenURL
// recorded), AsyncOperation and WWW (plain HTTP through the process's default web proxy).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;

namespace UnityEngine
{
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public class AsyncOperation : YieldInstruction
	{
		internal string level;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		public bool allowSceneActivation = true;
	}

	public static class Application
	{
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string pendingLevel;
		internal static AsyncOperation pendingAsync;
		internal static bool quit;
		internal static List<string> urls = new List<string>();

		public static string loadedLevelName { get; internal set; } = "";
		public static string persistentDataPath { get; internal set; } = Path.Combine(Path.GetTempPath(), "unity-standin-data");
		public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static void LoadLevel(string name) { pendingLevel = name; }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			return pendingAsync = new AsyncOperation { level = name };
		}
		public static void Quit() { quit = true; }
		public static void OpenURL(string url) { urls.Add(url); }

		/// <summary>Each frame an async load rises 0.3 towards 0.9; then it loads once activation is allowed.</summary>
		internal static void Progress()
		{
			var a = pendingAsync;
			if (a == null) return;
			if (a.progress < 0.9f) a.progress = Math.Min(0.9f, a.progress + 0.3f);
			else if (a.allowSceneActivation) pendingLevel = a.level;
		}

		internal static void LoadPending()
		{
			if (pendingLevel == null) return;
			string name = pendingLevel;
			pendingLevel = null;
			var a = pendingAsync != null && pendingAsync.level == name ? pendingAsync : null;
			if (a != null) pendingAsync = null;
			// Unity leaves the current scene in place when a level cannot be loaded, but here the
			// root objects are destroyed and loadedLevelName changes even when no builder is
			// registered.
			foreach (var g in Engine.objects.Where(g => g.transform.parent == null && !g.keep).ToList()) Engine.DestroyNow(g);
			Engine.destroyQueue.RemoveAll(d => d.obj.destroyed);
			loadedLevelName = name;
			if (scenes.TryGetValue(name, out var build))
			{
				Engine.pendingWake = new List<MonoBehaviour>();
				try { build(); }
				finally { Engine.FlushPendingWake(); }
			}
			else Debug.LogError("Level '" + name + "' has no builder registered");
			if (a != null) { a.progress = 1f; a.isDone = true; }
		}

		internal static void Reset()
		{
			pendingLevel = null; pendingAsync = null; quit = false; urls.Clear(); loadedLevelName = "";
		}
	}

	public class WWW
	{
		readonly byte[] data = new byte[0];
		public string error { get; private set; }
		public string text { get { return System.Text.Encoding.UTF8.GetString(data); } }

		/// <summary>Fetches at once (so results do not depend on thread timing) through HttpClient.DefaultProxy, which the
		/// services stand-in points at itself; https is sent as plain http.</summary>
		public WWW(string url)
		{
			string plain = url.StartsWith("https://", StringComparison.OrdinalIgnoreCase) ? "http://" + url.Substring(8) : url;
			try
			{
				using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
				{
					var response = client.GetAsync(plain).GetAwaiter().GetResult();
					data = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e) { error = e.InnerException?.Message ?? e.Message; }
		}

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}
}
