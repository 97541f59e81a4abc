// Stand-in for Unity's player loop: object registry, lifecycle messages found by reflection,
// coroutines, invokes, end-of-frame destroys and Instantiate's deep copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal class Invocation { public MonoBehaviour owner; public string name; public double at; public float rate; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<(Object obj, double at)> destroyQueue = new List<(Object, double)>();
		internal static List<MonoBehaviour> pendingWake;   // not null while a scene builder runs
		static Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
		static double fixedAcc;
		const float fixedStep = 0.02f;

		internal static void Reset()
		{
			foreach (var g in objects.ToList()) if (g.transform.parent == null) DestroyNow(g);
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear();
			pendingWake = null; fixedAcc = 0;
		}

		#region Hierarchy and lifecycle
		internal static IEnumerable<GameObject> Tree(GameObject root)
		{
			yield return root;
			foreach (var c in root.transform.children.ToList()) foreach (var g in Tree(c.gameObject)) yield return g;
		}

		internal static Component Add(GameObject go, Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = go;
			go.components.Add(c);
			if (c is MonoBehaviour b) { behaviours.Add(b); Wake(b); }
			return c;
		}

		internal static void Wake(MonoBehaviour b)
		{
			if (pendingWake != null) { if (!pendingWake.Contains(b)) pendingWake.Add(b); return; }
			if (b.destroyed || !b.go.activeInHierarchy) return;
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (b.enabled && !b.isOn && !b.destroyed && b.go.activeInHierarchy) { b.isOn = true; Call(b, "OnEnable"); }
		}

		internal static void Sleep(MonoBehaviour b)
		{
			if (b.isOn) { b.isOn = false; Call(b, "OnDisable"); }
		}

		internal static void ChangeActive(GameObject root, Action change)
		{
			var list = Tree(root).SelectMany(g => g.components.OfType<MonoBehaviour>().Select(b => (b, g.activeInHierarchy))).ToList();
			change();
			foreach (var (b, was) in list)
			{
				bool now = b.go.activeInHierarchy;
				if (!was && now) Wake(b);
				else if (was && !now) { Sleep(b); foreach (var c in coroutines.Where(c => c.owner == (object)b)) c.done = true; }
			}
		}

		internal static void FlushPendingWake()
		{
			var list = pendingWake;
			pendingWake = null;
			if (list != null) foreach (var b in list) Wake(b);
		}

		/// <summary>Takes the tree out of the scene: a template that only Instantiate reads.</summary>
		internal static void MakePrefab(GameObject root)
		{
			root.transform.SetParentRaw(null);
			var tree = Tree(root).ToList();
			objects.RemoveAll(g => tree.Contains(g));
			behaviours.RemoveAll(b => tree.Contains(b.go));
			pendingWake?.RemoveAll(b => tree.Contains(b.go));
			coroutines.RemoveAll(c => tree.Contains(c.owner.go));
			invokes.RemoveAll(i => tree.Contains(i.owner.go));
		}

		/// <summary>The first active object named like the path's last part whose parents carry the parts before it.</summary>
		internal static GameObject Find(string path)
		{
			// A leading slash yields an empty first part that is matched against a parent's name,
			// rather than anchoring the path at the root as in Unity.
			var parts = path.Split('/');
			foreach (var g in objects)
			{
				if (!g.activeInHierarchy || g.name != parts[parts.Length - 1]) continue;
				var t = g.transform;
				int i = parts.Length - 2;
				for (; i >= 0; i--) { t = t.parent; if (t == null || t.name != parts[i]) break; }
				if (i < 0) return g;
			}
			return null;
		}
		#endregion

		#region Messages
		static MethodInfo[] Methods(Type type, string name)
		{
			if (methodCache.TryGetValue((type, name), out var found)) return found;
			var list = new List<MethodInfo>();
			for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition()))
						list.Add(m);
			return methodCache[(type, name)] = list.ToArray();
		}

		static bool Fits(MethodInfo m, object arg)
		{
			var p = m.GetParameters()[0].ParameterType;
			return arg == null ? !p.IsValueType : p.IsInstanceOfType(arg);
		}

		internal static bool Has(MonoBehaviour b, string name) { return Methods(b.GetType(), name).Length > 0; }

		/// <summary>Calls the named method on b, with arg when it takes one, and starts an IEnumerator it returns as a coroutine
		/// unless raw; returns its result. Script exceptions are logged, as Unity does.</summary>
		internal static object Call(MonoBehaviour b, string name, object arg = null, bool raw = false)
		{
			var ms = Methods(b.GetType(), name);
			if (ms.Length == 0) return null;
			MethodInfo m = arg != null
				? ms.FirstOrDefault(x => x.GetParameters().Length == 1 && Fits(x, arg)) ?? ms.FirstOrDefault(x => x.GetParameters().Length == 0)
				: ms.FirstOrDefault(x => x.GetParameters().Length == 0) ?? ms.FirstOrDefault(x => Fits(x, null));
			if (m == null) { Debug.LogError("Failed to call function " + name + " of class " + b.GetType().Name + ": no overload fits"); return null; }
			object result = null;
			try { result = m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			if (!raw && result is IEnumerator e2) return StartCoroutine(b, e2, null);
			return result;
		}

		internal static void Send(GameObject go, string name, object value, bool requireReceiver)
		{
			bool received = false;
			if (go.activeInHierarchy)
				foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
					if (!b.destroyed && Has(b, name)) { received = true; Call(b, name, value); }
			if (!received && requireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		static void Broadcast(string name)
		{
			foreach (var b in behaviours.ToList())
				if (!b.destroyed && b.isOn && b.started && b.enabled && b.go.activeInHierarchy) Call(b, name);
		}

		internal static void ApplicationPause(bool paused)
		{
			foreach (var b in behaviours.ToList()) if (!b.destroyed && b.awoken) Call(b, "OnApplicationPause", paused);
		}
		#endregion

		#region Coroutines and invokes
		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine, string name)
		{
			if (!b.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = b, routine = routine, methodName = name };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			c.steppedFrame = Time.frameCount;
			try { if (!c.routine.MoveNext()) { Finish(c); return; } }
			catch (Exception e) { Debug.LogException(e); Finish(c); return; }
			object cur = c.routine.Current;
			if (cur is IEnumerator nested) cur = StartCoroutine(c.owner, nested, null);
			if (cur is WaitForSeconds w) c.resumeAt = Time.T + w.seconds;
			c.wait = cur;
		}

		/// <summary>A coroutine waiting on the finished one resumes in the same frame, as in Unity.</summary>
		static void Finish(Coroutine c)
		{
			c.done = true;
			foreach (var p in coroutines.Where(p => p.wait == c && !p.done && p.steppedFrame != Time.frameCount).ToList()) Step(p);
		}

		static bool Ready(Coroutine c)
		{
			switch (c.wait)
			{
				case WaitForSeconds _: return Time.T + 1e-6 >= c.resumeAt;
				case Coroutine n: return n.done;
				case AsyncOperation a: return a.isDone;
				// Any other yielded value, null included, resumes in a later frame's pass after
				// Update; Unity resumes WaitForEndOfFrame and WaitForFixedUpdate at other points
				// in the frame, which this stub does not model.
				default: return true;
			}
		}

		static void RunCoroutines()
		{
			int count = coroutines.Count;
			for (int i = 0; i < count; i++)
			{
				var c = coroutines[i];
				if (c.owner.destroyed) c.done = true;
				if (!c.done && c.steppedFrame != Time.frameCount && Ready(c)) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void RunInvokes()
		{
			foreach (var i in invokes.ToList())
			{
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (i.at > Time.T + 1e-6 || !invokes.Contains(i)) continue;
				if (i.rate > 0) i.at += i.rate; else invokes.Remove(i);
				Call(i.owner, i.name);
			}
		}
		#endregion

		#region Frame
		internal static void Frame(float dt)
		{
			Time.BeginFrame(dt);
			Input.BeginFrame();
			foreach (var b in behaviours.ToList())
				if (!b.started && !b.destroyed && b.isOn) { b.started = true; Call(b, "Start"); }
			fixedAcc += Time.deltaTime;
			float dtSaved = Time.deltaTime;
			// Every whole fixed step in the accumulated time runs here with no cap, so one long
			// frame runs many FixedUpdates and physics steps; Unity caps this through
			// Time.maximumDeltaTime.
			while (fixedAcc >= fixedStep - 1e-6)
			{
				fixedAcc -= fixedStep;
				Time.deltaTime = fixedStep;
				Broadcast("FixedUpdate");
				Physics.Step(fixedStep);
			}
			Time.deltaTime = dtSaved;
			Broadcast("Update");
			RunInvokes();
			RunCoroutines();
			Broadcast("LateUpdate");
			Application.Progress();
			EndOfFrame();
			Input.EndFrame();
		}

		internal static void EndOfFrame()
		{
			foreach (var d in destroyQueue.ToList())
				if (d.at <= Time.T + 1e-6) { destroyQueue.Remove(d); DestroyNow(d.obj); }
			Application.LoadPending();
		}
		#endregion

		#region Destroy and Instantiate
		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.destroyed) return;
			if (obj is GameObject go)
			{
				var tree = Tree(go).ToList();
				foreach (var g in tree)
					foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
					{
						Sleep(b);
						if (b.awoken) Call(b, "OnDestroy");
					}
				go.transform.SetParentRaw(null);
				foreach (var g in tree)
				{
					foreach (var c in g.components) c.destroyed = true;
					g.destroyed = true;
					objects.Remove(g);
				}
				behaviours.RemoveAll(b => b.destroyed);
			}
			else if (obj is Component c)
			{
				// A Transform is skipped silently here; Unity also refuses to destroy it, but logs
				// an error.
				if (c is Transform) return;
				if (c is MonoBehaviour b) { Sleep(b); if (b.awoken) Call(b, "OnDestroy"); behaviours.Remove(b); }
				c.go.components.Remove(c);
				c.destroyed = true;
			}
			else obj.destroyed = true;
		}

		/// <summary>The scripts instantiate prefabs only (GameObjects).</summary>
		internal static GameObject Clone(GameObject root, Vector3? position, Quaternion rotation)
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var olds = Tree(root).ToList();
			var newBehaviours = new List<MonoBehaviour>();
			foreach (var g in olds)
			{
				var n = new GameObject(g.name);
				map[g] = n;
				map[g.transform] = n.transform;
				foreach (var c in g.components.Skip(1))
				{
					var nc = (Component)Activator.CreateInstance(c.GetType(), true);
					nc.go = n;
					n.components.Add(nc);
					map[c] = nc;
					if (nc is MonoBehaviour b) newBehaviours.Add(b);
				}
			}
			foreach (var pair in map) CopyFields(pair.Key, pair.Value, map);
			foreach (var g in olds.Skip(1)) ((GameObject)map[g]).transform.SetParentRaw((Transform)map[g.transform.parent]);
			var top = (GameObject)map[root];
			top.name = root.name + "(Clone)";
			// The copy is always made active, while Unity's Instantiate gives the copy the
			// original's active state.
			top.activeSelfField = true;
			top.transform.localPosition = position ?? root.transform.position;
			if (position.HasValue) top.transform.localRotation = rotation;
			behaviours.AddRange(newBehaviours);
			foreach (var b in newBehaviours) Wake(b);
			return top;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (var t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
						f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v is Object && map.TryGetValue(v, out var n)) return n;
			if (v is Array a)
			{
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) if (copy.GetValue(i) is Object) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (var x in l) copy.Add(Remap(x, map));
				return copy;
			}
			if (v is IDictionary d && v.GetType().IsGenericType)
			{
				var copy = (IDictionary)Activator.CreateInstance(v.GetType());
				// Entries are copied as they are, without remapping; Unity does not serialize
				// dictionaries, so a Unity copy keeps what its constructor made.
				foreach (DictionaryEntry x in d) copy[x.Key] = x.Value;
				return copy;
			}
			// Other reference values, such as plain class instances, end up shared by the original
			// and the copy, whereas Unity gives the copy its own instance of a serializable class.
			return v;
		}
		#endregion
	}
}
