// Stand-in for the engine's physics (UnityEngine: Collider, Physics.Raycast, IgnoreLayerCollision,
// RaycastHit, LayerMask), plain: each collider is a circle in the x-y play plane whose radius the
// host sets, scaled by its object's scale. Colliders of one object tree, or on two layers the host
// told to ignore each other, never touch.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Collider : Component {
		public bool enabled = true;
		public float radius = 1f;
		internal float WorldRadius {
			get { Vector3 s = transform.lossyScale; return radius * Math.Max (Math.Abs (s.x), Math.Abs (s.y)); }
		}
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
		public Vector3 point;
	}

	public struct LayerMask {
		int mask;
		public static implicit operator int (LayerMask m) { return m.mask; }
		public static implicit operator LayerMask (int m) { return new LayerMask { mask = m }; }
	}

	public static class Physics {
		static readonly bool[,] ignored = new bool[32, 32];
		/// <summary>The layer collision matrix: colliders on these two layers never touch.</summary>
		public static void IgnoreLayerCollision (int layer1, int layer2, bool ignore = true) {
			ignored[layer1, layer2] = ignored[layer2, layer1] = ignore;
		}

		static List<Collider> Active () {
			List<Collider> list = new List<Collider> ();
			foreach (GameObject g in Engine.objects.ToArray ())
				if (g.activeInHierarchy) foreach (Component c in g.components) if (c is Collider col && col.enabled) list.Add (col);
			return list;
		}

		/// <summary>Pairs that begin to overlap get OnTriggerEnter on both sides, then OnTriggerStay.</summary>
		internal static void Step (HashSet<(Collider, Collider)> touching) {
			List<Collider> cols = Active ();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < cols.Count; i++) {
				Vector3 pi = cols[i].transform.position;
				float ri = cols[i].WorldRadius;
				Transform rooti = cols[i].transform.root;
				for (int j = i + 1; j < cols.Count; j++) {
					Vector3 pj = cols[j].transform.position;
					float dx = pi.x - pj.x, dy = pi.y - pj.y, r = ri + cols[j].WorldRadius;
					if (dx * dx + dy * dy < r * r && cols[j].transform.root != rooti
						&& !ignored[cols[i].gameObject.layer, cols[j].gameObject.layer]) now.Add ((cols[i], cols[j]));
				}
			}
			HashSet<(Collider, Collider)> before = new HashSet<(Collider, Collider)> (touching);
			touching.Clear ();
			touching.UnionWith (now);
			foreach ((Collider a, Collider b) in now) {
				string message = before.Contains ((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
				Send (a, b, message);
				Send (b, a, message);
			}
		}
		static void Send (Collider to, Collider other, string message) {
			if (!to.enabled || !to.gameObject.activeInHierarchy || !other.gameObject.activeInHierarchy) return;
			foreach (Component c in to.gameObject.components.ToArray ())
				if (c is MonoBehaviour b && b.enabled && to.gameObject.activeInHierarchy) Engine.Call (b, message, other);
		}

		/// <summary>Nearest collider on a layer in the mask that the ray meets in the play plane.</summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask) {
			hit = new RaycastHit ();
			Vector3 d = new Vector3 (direction.x, direction.y, 0);
			float len = d.magnitude;
			if (len < 1e-6f) return false;
			d = d / len;
			float best = float.MaxValue;
			foreach (Collider c in Active ()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector3 to = c.transform.position - origin;
				to.z = 0;
				float along = Vector3.Dot (to, d), r = c.WorldRadius;
				float off2 = to.sqrMagnitude - along * along;
				if (off2 > r * r) continue;
				float t = along - (float)Math.Sqrt (r * r - off2);
				if (t < 0) t = 0;
				if (along + r < 0 || t > maxDistance || t >= best) continue;
				best = t;
				hit.collider = c;
				hit.distance = t;
				hit.point = origin + d * t;
			}
			return hit.collider != null;
		}
	}
}
