// Stand-in of Unity's physics (not the engine's solver), the least that the game needs: bodies
// move by their velocity in fixed steps, box colliders are axis-aligned world boxes, triggers
// enter and exit under Unity's rule, Linecast hits the nearest enabled collider.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
		public bool Intersects(Bounds b)
		{
			return min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
		}
		// Slab test of the segment a..b; returns the entry fraction or -1.
		internal float SegmentEntry(Vector3 a, Vector3 b)
		{
			float t0 = 0, t1 = 1;
			Vector3 d = b - a, lo = min, hi = max;
			for (int i = 0; i < 3; i++)
			{
				float ai = i == 0 ? a.x : i == 1 ? a.y : a.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
				float l = i == 0 ? lo.x : i == 1 ? lo.y : lo.z, h = i == 0 ? hi.x : i == 1 ? hi.y : hi.z;
				if (Math.Abs(di) < 1e-9) { if (ai < l || ai > h) return -1; continue; }
				float u = (l - ai) / di, v = (h - ai) / di;
				if (u > v) { float s = u; u = v; v = s; }
				t0 = Math.Max(t0, u); t1 = Math.Min(t1, v);
				if (t0 > t1) return -1;
			}
			return t0;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		/// <summary>
		/// A collider other than a box gets a zero-size box at its transform's position in this
		/// stub, unlike Unity, which gives the shape's world bounds.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		// The world box around the rotated, scaled local box.
		public override Bounds bounds
		{
			get
			{
				Vector3 e = size * 0.5f;
				Vector3 lo = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), hi = -lo;
				for (int i = 0; i < 8; i++)
				{
					Vector3 p = transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z));
					lo = new Vector3(Math.Min(lo.x, p.x), Math.Min(lo.y, p.y), Math.Min(lo.z, p.z));
					hi = new Vector3(Math.Max(hi.x, p.x), Math.Max(hi.y, p.y), Math.Max(hi.z, p.z));
				}
				return new Bounds((lo + hi) * 0.5f, hi - lo);
			}
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool isKinematic;
		public bool useGravity = true;
		// Impulse away from the explosion, weaker with distance, none outside the radius.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			Vector3 d = transform.position - explosionPosition;
			float dist = d.magnitude;
			if (explosionRadius > 0 && dist > explosionRadius) return;
			float k = explosionRadius > 0 ? 1 - dist / explosionRadius : 1;
			// The change goes straight into velocity as force over mass in this stub, unlike
			// Unity's default ForceMode.Force, which spreads it over a physics step.
			velocity += (dist > 0 ? d / dist : Vector3.up) * (explosionForce * k / mass);
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		static IEnumerable<Collider> Colliders() { return Runtime.FindObjects(typeof(Collider)).Cast<Collider>().Where(c => c.enabled); }

		public static bool Linecast(Vector3 start, Vector3 end) { return Linecast(start, end, out _); }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (Collider c in Colliders())
			{
				// A segment starting inside a box gives 0 and counts as a hit in this stub, unlike
				// Unity, which does not detect colliders that contain the start point.
				float t = c.bounds.SegmentEntry(start, end);
				if (t < 0 || t >= best) continue;
				best = t;
				hitInfo = new RaycastHit { collider = c };
			}
			return hitInfo.collider != null;
		}

		internal static void Reset() { touching.Clear(); }

		internal static void Step()
		{
			float dt = Time.fixedDeltaTime;
			foreach (Rigidbody rb in Runtime.FindObjects(typeof(Rigidbody)).Cast<Rigidbody>())
			{
				if (rb.isKinematic) continue;
				if (rb.useGravity) rb.velocity += gravity * dt;
				rb.transform.position += rb.velocity * dt;
			}
			Collider[] all = Colliders().ToArray();
			// Each collider's body and world box, found once per step.
			Rigidbody[] bodies = all.Select(c => c.attachedRigidbody).ToArray();
			Bounds[] boxes = all.Select(c => c.bounds).ToArray();
			var now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
				{
					if (!all[i].isTrigger && !all[j].isTrigger) continue;
					if (bodies[i] == null && bodies[j] == null) continue;
					if (bodies[i] != null && bodies[i] == bodies[j]) continue;
					if (boxes[i].Intersects(boxes[j])) now.Add(new KeyValuePair<Collider, Collider>(all[i], all[j]));
				}
			// No OnTriggerStay is sent in this stub, unlike Unity, which sends it on each step
			// that a pair keeps touching.
			foreach (var p in now.Where(p => !touching.Contains(p)).ToArray()) { Send(p.Key, "OnTriggerEnter", p.Value); Send(p.Value, "OnTriggerEnter", p.Key); }
			foreach (var p in touching.Where(p => !now.Contains(p)).ToArray()) { Send(p.Key, "OnTriggerExit", p.Value); Send(p.Value, "OnTriggerExit", p.Key); }
			touching.Clear();
			touching.UnionWith(now);
		}

		// Unity sends the trigger message to the collider's object and to the rigidbody's object,
		// to disabled scripts too.
		static void Send(Collider self, string message, Collider other)
		{
			if (self == null || self.destroyed) return;
			Rigidbody rb = self.attachedRigidbody;
			var targets = new List<GameObject> { self.gameObject };
			if (rb != null && rb.gameObject != self.gameObject) targets.Add(rb.gameObject);
			foreach (GameObject go in targets)
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed && go.activeInHierarchy && !other.destroyed) Runtime.Call(mb, message, other);
		}
	}
}
