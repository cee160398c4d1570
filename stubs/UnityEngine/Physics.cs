// Stand-in for the game engine's physics (UnityEngine): every collider is the world box around its
// shape; rays and overlaps are tested against those boxes.
using System.Collections.Generic;

namespace UnityEngine {
	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;

		internal virtual void localBounds(out Vector3 min, out Vector3 max) {
			min = max = Vector3.zero;
		}

		internal void bounds(out Vector3 min, out Vector3 max) {
			localBounds(out min, out max);
			Vector3 a = transform.TransformPoint(min), b = transform.TransformPoint(max);
			min = new Vector3(System.Math.Min(a.x, b.x), System.Math.Min(a.y, b.y), System.Math.Min(a.z, b.z));
			max = new Vector3(System.Math.Max(a.x, b.x), System.Math.Max(a.y, b.y), System.Math.Max(a.z, b.z));
		}

		internal bool live {
			get { return enabled && !destroyed && gameObject.activeInHierarchy; }
		}

		// A ray that starts inside the box does not hit it.
		public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) {
			hit = new RaycastHit();
			if (!live) {
				return false;
			}
			Vector3 min, max;
			bounds(out min, out max);
			float near = 0, far = maxDistance;
			bool inside = true;
			for (int i = 0; i < 3; i++) {
				float o = ray.origin[i], d = ray.direction[i];
				inside &= o >= min[i] && o <= max[i];
				if (System.Math.Abs(d) < 1e-7f) {
					if (o < min[i] || o > max[i]) {
						return false;
					}
					continue;
				}
				float t1 = (min[i] - o) / d, t2 = (max[i] - o) / d;
				near = System.Math.Max(near, System.Math.Min(t1, t2));
				far = System.Math.Min(far, System.Math.Max(t1, t2));
			}
			if (inside || near > far) {
				return false;
			}
			hit = new RaycastHit { collider = this, point = ray.origin + ray.direction * near, distance = near };
			return true;
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		internal override void localBounds(out Vector3 min, out Vector3 max) {
			min = center - size * 0.5f;
			max = center + size * 0.5f;
		}
	}

	public class MeshCollider : Collider {
		public Mesh sharedMesh;

		internal override void localBounds(out Vector3 min, out Vector3 max) {
			min = max = sharedMesh.vertices[0];
			foreach (Vector3 v in sharedMesh.vertices) {
				min = new Vector3(System.Math.Min(min.x, v.x), System.Math.Min(min.y, v.y), System.Math.Min(min.z, v.z));
				max = new Vector3(System.Math.Max(max.x, v.x), System.Math.Max(max.y, v.y), System.Math.Max(max.z, v.z));
			}
		}
	}

	public class Mesh {
		public Vector3[] vertices;
	}

	public static class Physics {
		/// <summary>
		/// Has no layers, while Unity's default raycast skips objects on the Ignore Raycast layer.
		/// </summary>
		internal static List<Collider> colliders() {
			List<Collider> all = new List<Collider>();
			foreach (GameObject g in EngineHost.objects) {
				foreach (Component c in g.components) {
					if (c is Collider col && col.live) {
						all.Add(col);
					}
				}
			}
			return all;
		}

		/// <summary>
		/// Hits are sorted nearest first here, while Unity returns RaycastAll hits in no guaranteed
		/// order.
		/// </summary>
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity) {
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in colliders()) {
				RaycastHit hit;
				if (c.Raycast(ray, out hit, maxDistance)) {
					hits.Add(hit);
				}
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			RaycastHit[] hits = RaycastAll(ray, maxDistance);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}
	}
}
