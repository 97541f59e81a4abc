// Stand-in for Unity's Resources and PlayerPrefs: assets are read from the Resources folder beside the
// build output (placeholders named like the assets), prefs are kept in a file in the persistent data folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Resources
	{
		static Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();
		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			string full = Path.Combine(Root, path);
			string dir = Path.GetDirectoryName(full), file = Path.GetFileName(full);
			if (!Directory.Exists(dir)) return null;
			return Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == file).OrderBy(f => f, StringComparer.Ordinal)
				.Select(f => Asset(f, systemTypeInstance)).FirstOrDefault(a => a != null);
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			string dir = Path.Combine(Root, path);
			if (!Directory.Exists(dir)) return new T[0];
			return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
				.Select(f => Asset(f, typeof(T)) as T).Where(a => a != null).ToArray();
		}

		/// <summary>
		/// Only .txt, .xml, .png and .ttf files become assets, and textures are created 0 by 0
		/// without reading the image, unlike Unity, which loads the pixels.
		/// </summary>
		static Object Asset(string file, Type type)
		{
			string ext = Path.GetExtension(file).ToLowerInvariant(), name = Path.GetFileNameWithoutExtension(file);
			Type made;
			if (ext == ".txt" || ext == ".xml") made = typeof(TextAsset);
			else if (ext == ".png") made = type == typeof(Sprite) ? typeof(Sprite) : typeof(Texture2D);
			else if (ext == ".ttf") made = typeof(Font);
			else return null;
			if (!type.IsAssignableFrom(made)) return null;
			if (cache.TryGetValue((file, made), out var found)) return found;
			Object asset;
			if (made == typeof(TextAsset)) asset = new TextAsset { text = File.ReadAllText(file) };
			else if (made == typeof(Sprite)) asset = new Sprite { texture = (Texture2D)Asset(file, typeof(Texture2D)) };
			else if (made == typeof(Texture2D)) asset = new Texture2D(0, 0);
			else asset = new Font { material = new Material((Shader)null) };
			asset.name = name;
			return cache[(file, made)] = asset;
		}

		internal static void Reset() { cache.Clear(); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				return values;
			}
		}
		static string Get(string key, char kind) { return Values.TryGetValue(key, out var v) && v[0] == kind ? v.Substring(2) : null; }
		/// <summary>
		/// Every Set writes the whole file at once, where Unity keeps changes in memory until
		/// PlayerPrefs.Save or quit.
		/// </summary>
		static void Set(string key, char kind, string value) { Values[key] = kind + ":" + value; Save(); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { var v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { var v = Get(key, 'f'); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
		public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }
		public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, 's', value); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}

		internal static void Reset() { values = null; }
	}
}
