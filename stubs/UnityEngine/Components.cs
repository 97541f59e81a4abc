// Stand-in for Unity's Transform, Camera, the rendering, sound and animation components and assets, SystemInfo and
// Handheld: Transform and Camera do plain 2D-style math; the rest hold state only so the scripts run.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	#region Transform and Camera
	public class Transform : Component, System.Collections.IEnumerable
	{
		[NonSerialized] internal Transform parentField;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentField; }
			set { var p = position; SetParentRaw(value); position = p; }
		}
		internal void SetParentRaw(Transform p)
		{
			if (parentField != null) parentField.children.Remove(this);
			parentField = p;
			if (p != null) p.children.Add(this);
		}
		public Vector3 position
		{
			// Unity's world position also applies the parent's rotation and scale; here the
			// parent's position is only added to the local one.
			get { return parentField == null ? localPosition : parentField.position + localPosition; }
			set { localPosition = parentField == null ? value : value - parentField.position; }
		}
		public Vector3 lossyScale { get { return parentField == null ? localScale : Vector3.Scale(parentField.lossyScale, localScale); } }
		/// <summary>
		/// World rotation is the local rotation here, with the parents' rotations ignored, unlike
		/// Unity.
		/// </summary>
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
		public Vector3 eulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// Unity's Find also follows paths such as "a/b"; here only a direct child whose name
		/// matches exactly is found.
		/// </summary>
		public Transform Find(string name) { return children.FirstOrDefault(c => c.name == name); }
		/// <summary>
		/// Unity's Translate moves along the object's own rotated axes by default; here the offset
		/// is added to localPosition as given.
		/// </summary>
		public void Translate(Vector3 translation) { localPosition += translation; }
		public System.Collections.IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	/// <summary>An orthographic camera looking along +z; rotation is ignored.</summary>
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public float aspect { get { return Screen.width / (float)Screen.height; } }
		public static Camera main
		{
			get { return Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}
		public static Camera mainCamera { get { return main; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			var c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect, c.y + (p.y / Screen.height - 0.5f) * 2f * orthographicSize, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			var c = transform.position;
			return new Vector3(((w.x - c.x) / (2f * orthographicSize * aspect) + 0.5f) * Screen.width, ((w.y - c.y) / (2f * orthographicSize) + 0.5f) * Screen.height, w.z - c.z);
		}
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward); }
	}
	#endregion

	#region Rendering (state only)
	public class Shader : Object
	{
		public bool isSupported { get { return true; } }
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object { }
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}
	public class Sprite : Object { public Texture2D texture; }
	public class Font : Object { public Material material; }
	public class TextAsset : Object { public string text = ""; }

	public class Material : Object
	{
		Dictionary<string, object> props = new Dictionary<string, object>();
		public Material(Shader shader) { }
		public Material(Material source) { name = source.name; props = new Dictionary<string, object>(source.props); }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		T Get<T>(string key, T fallback) { return props.TryGetValue(key, out var v) ? (T)v : fallback; }
		public void SetFloat(string name, float value) { props[name] = value; }
		public float GetFloat(string name) { return Get(name, 0f); }
		public void SetColor(string name, Color value) { props[name] = value; }
		public Color GetColor(string name) { return Get(name, Color.white); }
		public void SetTexture(string name, Texture value) { props[name] = value; }
		public Texture GetTexture(string name) { return Get<Texture>(name, null); }
		public void SetTextureOffset(string name, Vector2 offset) { props[name + "_ST"] = offset; }
	}

	public class Renderer : Component
	{
		public Material[] sharedMaterials = { new Material((Shader)null) };
		[NonSerialized] bool instanced;
		public Material[] materials
		{
			get
			{
				if (!instanced) { sharedMaterials = sharedMaterials.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray(); instanced = true; }
				return sharedMaterials;
			}
			set { sharedMaterials = value; instanced = true; }
		}
		public Material material
		{
			get { return materials.FirstOrDefault(); }
			set { var m = materials; if (m.Length == 0) materials = new[] { value }; else m[0] = value; }
		}
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
	public class LineRenderer : Renderer
	{
		public void SetPosition(int index, Vector3 position) { }
	}
	public class TextMesh : Component
	{
		public string text = "";
		public Font font;
	}
	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public static class Gizmos
	{
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}
	#endregion

	#region Sound and animation (state only)
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute, loop;
		public float volume = 1f, pitch = 1f;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Unity leaves isPlaying false when no clip is set; here Play always sets it true.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}

	public class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		T Get<T>(string name) { return parameters.TryGetValue(name, out var v) ? (T)v : default(T); }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { return Get<bool>(name); }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) { return Get<int>(name); }
	}

	public class Animation : Behaviour
	{
		/// <summary>
		/// Unity returns false when there is no default clip to play; here Play always returns
		/// true.
		/// </summary>
		public bool Play() { return true; }
	}
	#endregion

	#region Device
	public static class SystemInfo
	{
		public static bool supportsImageEffects { get { return true; } }
	}

	public enum FullScreenMovieControlMode { CancelOnInput }
	public enum FullScreenMovieScalingMode { AspectFill }

	public static class Handheld
	{
		public static string lastMovie;
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			lastMovie = path;
			return true;
		}
	}
	#endregion
}
