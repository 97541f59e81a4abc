// Stand-in for iTween: a small working replacement. Each tween is an iTween component on its target that moves the
// value a step every frame (linear easing) until it reaches the target, or back and forth for looptype pingPong.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	#region Types
	public enum EaseType
	{
		linear,
		easeInBack,
		easeOutBack,
		easeInOutBack,
		easeOutExpo
	}

	public enum LoopType
	{
		pingPong
	}

	enum Kind
	{
		Move,
		Scale,
		Rotate,
		Color,
		Audio
	}

	static readonly string[][] keys =
	{
		new string[] { "x", "y", "z" },
		new string[] { "x", "y", "z" },
		new string[] { "x", "y", "z" },
		new string[] { "r", "g", "b", "a" },
		new string[] { "volume", "pitch" }
	};
	#endregion

	#region Tween state
	Kind kind;
	bool isLocal, ignoreTimeScale, pingPong, started, stopped;
	float time, delay, elapsed;
	float[] from;
	float?[] to;
	#endregion

	#region Public calls
	/// <summary>
	/// An odd number of arguments just drops the last one here, while iTween logs an error and
	/// returns null.
	/// </summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, false); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, true); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, false); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, true); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, false); }
	/// <summary>
	/// Only this object's own renderer is tinted here, whereas iTween by default also colors the
	/// renderers of its children.
	/// </summary>
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Color, false); }
	public static void AudioTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Audio, false); }

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
			tween.Kill();
	}
	#endregion

	#region Tweening
	static object Arg(Hashtable args, string key)
	{
		foreach (DictionaryEntry entry in args)
			if (string.Equals(entry.Key as string, key, StringComparison.OrdinalIgnoreCase))
				return entry.Value;
		return null;
	}

	static void Launch(GameObject target, Hashtable args, Kind kind, bool from)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		object value = Arg(args, "time");
		tween.time = value == null ? 1f : Convert.ToSingle(value);
		value = Arg(args, "delay");
		tween.delay = value == null ? 0f : Convert.ToSingle(value);
		tween.isLocal = Equals(Arg(args, "islocal"), true);
		tween.ignoreTimeScale = Equals(Arg(args, "ignoretimescale"), true);
		// Only the LoopType value turns on pingPong here, while iTween also parses the loop type
		// from a string; any easetype is ignored and every tween moves linearly.
		tween.pingPong = Equals(Arg(args, "looptype"), LoopType.pingPong);
		string[] names = keys[(int)kind];
		tween.to = new float?[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			value = Arg(args, names[i]);
			if (value != null)
				tween.to[i] = Convert.ToSingle(value);
		}
		if (from)
		{
			// The object jumps to the given values and tweens back to where it was.
			float[] current = tween.Read();
			tween.Write(Array.ConvertAll(tween.to, v => v ?? 0f));
			for (int i = 0; i < current.Length; i++)
				if (tween.to[i] != null)
					tween.to[i] = current[i];
		}
	}

	void Update()
	{
		if (stopped)
			return;
		float deltaTime = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!started)
		{
			delay -= deltaTime;
			if (delay > 0f)
				return;
			Begin();
			deltaTime = 0f;
		}
		elapsed += deltaTime;
		float t = time <= 0f ? 1f : Mathf.Clamp01(elapsed / time);
		float[] values = new float[from.Length];
		for (int i = 0; i < values.Length; i++)
			values[i] = to[i] == null ? 0f : from[i] + (to[i].Value - from[i]) * t;
		Write(values);
		if (t < 1f)
			return;
		if (!pingPong)
		{
			Kill();
			return;
		}
		for (int i = 0; i < from.Length; i++)
		{
			if (to[i] == null)
				continue;
			float back = from[i];
			from[i] = to[i].Value;
			to[i] = back;
		}
		elapsed = 0f;
	}

	// A tween that starts takes over the values an older running tween of the same kind was changing.
	void Begin()
	{
		started = true;
		from = Read();
		foreach (iTween other in GetComponents<iTween>())
		{
			if (other == this || !other.started || other.stopped || other.kind != kind)
				continue;
			for (int i = 0; i < to.Length; i++)
				if (to[i] != null && other.to[i] != null)
				{
					other.Kill();
					break;
				}
		}
	}

	void Kill()
	{
		stopped = true;
		Destroy(this);
	}

	float[] Read()
	{
		Vector3 v;
		switch (kind)
		{
			case Kind.Move:
				v = isLocal ? transform.localPosition : transform.position;
				break;
			case Kind.Scale:
				v = transform.localScale;
				break;
			case Kind.Rotate:
				// The engine stand-in keeps one rotation: local and world angles are the same.
				v = transform.localEulerAngles;
				break;
			case Kind.Color:
				Color c = GetComponent<Renderer>().material.color;
				return new float[] { c.r, c.g, c.b, c.a };
			default:
				AudioSource source = GetComponent<AudioSource>();
				return new float[] { source.volume, source.pitch };
		}
		return new float[] { v.x, v.y, v.z };
	}

	// Writes only the values this tween targets; the others keep what they have.
	void Write(float[] values)
	{
		float[] v = Read();
		for (int i = 0; i < v.Length; i++)
			if (to[i] != null)
				v[i] = values[i];
		switch (kind)
		{
			case Kind.Move:
				if (isLocal)
					transform.localPosition = new Vector3(v[0], v[1], v[2]);
				else
					transform.position = new Vector3(v[0], v[1], v[2]);
				break;
			case Kind.Scale:
				transform.localScale = new Vector3(v[0], v[1], v[2]);
				break;
			case Kind.Rotate:
				transform.localEulerAngles = new Vector3(v[0], v[1], v[2]);
				break;
			case Kind.Color:
				GetComponent<Renderer>().material.color = new Color(v[0], v[1], v[2], v[3]);
				break;
			default:
				AudioSource source = GetComponent<AudioSource>();
				source.volume = v[0];
				source.pitch = v[1];
				break;
		}
	}
	#endregion
}
