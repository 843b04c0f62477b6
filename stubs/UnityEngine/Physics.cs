// Stand-in for the engine (UnityEngine 4.x), not the engine itself: colliders as axis-aligned boxes,
// rays, trigger contacts, and an orthographic camera that turns a screen point into a ray.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public struct Ray {
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit {
		public Vector3 point;
		public float distance;
		public Collider collider;

		public Transform transform { get { return collider ? collider.transform : null; } }
	}

	/// <summary>
	/// In this stub center and size sit on every Collider. In Unity they belong to BoxCollider, and
	/// Collider is abstract.
	/// </summary>
	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		internal void Bounds(out Vector3 min, out Vector3 max) {
			Vector3 s = transform.lossyScale, c = transform.TransformPoint(center);
			Vector3 e = Vector3.Scale(new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)), size) / 2;
			min = c - e;
			max = c + e;
		}
	}

	public static class Physics {
		static HashSet<int> ignored = new HashSet<int>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		// Nearest hit first; a ray that starts inside a collider does not hit it.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = ~4) {
			hitInfo = new RaycastHit();
			foreach (Collider c in Scene.Live<Collider>()) {
				if ((layerMask & (1 << c.go.layer)) == 0) continue;
				float t = Enter(ray, c);
				if (t <= 0 || t > distance || (hitInfo.collider && t >= hitInfo.distance)) continue;
				hitInfo = new RaycastHit { point = ray.origin + ray.direction * t, distance = t, collider = c };
			}
			return hitInfo.collider;
		}

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) {
			if (ignore) ignored.Add(Key(layer1, layer2));
			else ignored.Remove(Key(layer1, layer2));
		}

		static int Key(int a, int b) {
			return Math.Min(a, b) * 32 + Math.Max(a, b);
		}

		internal static void Reset() {
			ignored.Clear();
			touching.Clear();
		}

		static float Enter(Ray ray, Collider c) {
			Vector3 min, max;
			c.Bounds(out min, out max);
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				float o = ray.origin[i], d = ray.direction[i];
				if (d == 0) {
					if (o < min[i] || o > max[i]) return -1;
					continue;
				}
				float a = (min[i] - o) / d, b = (max[i] - o) / d;
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			return near <= far ? near : -1;
		}

		// OnTriggerEnter goes to both sides when two colliders, one a trigger, start to overlap.
		internal static void Touch() {
			List<Collider> all = Scene.Live<Collider>();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> enter = new List<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++) for (int j = i + 1; j < all.Count; j++) {
				Collider a = all[i], b = all[j];
				if (!(a.isTrigger || b.isTrigger) || a.go == b.go || ignored.Contains(Key(a.go.layer, b.go.layer)) || !Overlap(a, b)) continue;
				(Collider, Collider) pair = a.id < b.id ? (a, b) : (b, a);
				now.Add(pair);
				if (!touching.Contains(pair)) enter.Add(pair);
			}
			touching = now;
			foreach ((Collider a, Collider b) in enter) {
				if (a.go.activeInHierarchy) Scene.SendAll(a.go, "OnTriggerEnter", b);
				if (b.go.activeInHierarchy) Scene.SendAll(b.go, "OnTriggerEnter", a);
			}
		}

		static bool Overlap(Collider a, Collider b) {
			Vector3 amin, amax, bmin, bmax;
			a.Bounds(out amin, out amax);
			b.Bounds(out bmin, out bmax);
			for (int i = 0; i < 3; i++) if (amin[i] > bmax[i] || bmin[i] > amax[i]) return false;
			return true;
		}
	}

	// Orthographic, as a board seen from above needs.
	public class Camera : Behaviour {
		public float orthographicSize = 5;
		public float depth;
		/// <summary>
		/// The screen size is fixed at 800 by 600 and can be changed in this stub. In Unity these
		/// values are read-only and come from the screen.
		/// </summary>
		public int pixelWidth = 800;
		public int pixelHeight = 600;

		public static Camera main {
			get {
				foreach (Camera c in Scene.Live<Camera>()) if (c.tag == "MainCamera") return c;
				return null;
			}
		}

		public Ray ScreenPointToRay(Vector3 position) {
			float h = orthographicSize, w = h * pixelWidth / pixelHeight;
			Vector3 p = new Vector3((position.x * 2 / pixelWidth - 1) * w, (position.y * 2 / pixelHeight - 1) * h, 0);
			return new Ray(transform.position + transform.rotation * p, transform.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			float h = orthographicSize, w = h * pixelWidth / pixelHeight;
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((p.x / w + 1) * pixelWidth / 2, (p.y / h + 1) * pixelHeight / 2, p.z);
		}
	}
}
