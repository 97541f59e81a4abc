// Stand-in for Unity's physics: colliders as axis-aligned boxes, Physics.Raycast against them,
// and a plain fixed step for rigidbodies (gravity, drag, constraints) that sends OnTriggerEnter.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotation = 112, FreezeAll = 126
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal virtual Vector3 BoxSize { get { return Vector3.one; } }

		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
		/// <summary>
		/// Boxes stay axis-aligned and centred on the transform, ignoring rotation and any collider
		/// center, and a capsule's height is taken as at least 2; Unity's colliders rotate with the
		/// object.
		/// </summary>
		internal void Box(out Vector3 min, out Vector3 max)
		{
			var s = Vector3.Scale(BoxSize, transform.lossyScale);
			var half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2f;
			min = transform.position - half; max = transform.position + half;
		}
	}
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 BoxSize { get { return size; } }
	}
	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
		internal override Vector3 BoxSize { get { return new Vector3(radius * 2, Math.Max(2f, radius * 2), radius * 2); } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f, drag;
		public bool isKinematic, useGravity = true;
		public RigidbodyConstraints constraints;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders { get { return Engine.objects.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.Live).ToList(); } }

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (var c in Colliders)
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				c.Box(out var min, out var max);
				if (Hit(ray, min, max, out float t) && t <= distance && t < best)
				{
					best = t;
					hitInfo = new RaycastHit { collider = c };
				}
			}
			return hitInfo.collider != null;
		}

		/// <summary>
		/// A ray that starts inside a box hits it at distance 0 here; Unity's Raycast does not
		/// detect colliders that contain the ray's origin.
		/// </summary>
		static bool Hit(Ray r, Vector3 min, Vector3 max, out float t)
		{
			float near = 0f, far = float.MaxValue;
			float[] o = { r.origin.x, r.origin.y, r.origin.z }, d = { r.direction.x, r.direction.y, r.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			t = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
				float a = (lo[i] - o[i]) / d[i], b = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
				if (near > far) return false;
			}
			t = near;
			return true;
		}

		internal static void Step(float dt)
		{
			foreach (var body in Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()).Where(b => b != null && !b.isKinematic).ToList())
			{
				var v = body.velocity;
				if (body.useGravity) v.y -= 9.81f * dt;
				v *= Mathf.Clamp01(1f - body.drag * dt);
				var k = body.constraints;
				if ((k & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
				if ((k & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
				if ((k & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
				body.velocity = v;
				body.transform.position += v * dt;
			}
			var all = Colliders;
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject || (a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null)) continue;
					a.Box(out var amin, out var amax);
					b.Box(out var bmin, out var bmax);
					if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y || amin.z > bmax.z || bmin.z > amax.z) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					// Only OnTriggerEnter is sent; Unity also sends OnTriggerStay, OnTriggerExit
					// and collision messages, and here solid colliders never block movement.
					if (a.Live && b.Live) Engine.Send(a.gameObject, "OnTriggerEnter", b, false);
					if (a.Live && b.Live) Engine.Send(b.gameObject, "OnTriggerEnter", a, false);
				}
			touching = now;
		}

		internal static void Reset() { touching.Clear(); }
	}
}
