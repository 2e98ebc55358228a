// Stands in for the Unity engine: box colliders, rigidbodies, touch input and the camera's rays, plainly, for BRIX.
// The camera looks straight down (-y) on the x-z play field: a screen point (x, y) is the ray down from the camera's height through world (x, z).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public struct Bounds {
		public Vector3 center;
		public Vector3 extents;
	}

	public class Collider : Component {
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;
		public Bounds bounds {
			get { return new Bounds { center = transform.position, extents = size * 0.5f }; }
		}
	}

	public class BoxCollider : Collider {
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	public struct LayerMask {
		int mask;
		public static implicit operator int (LayerMask m) {
			return m.mask;
		}
		public static implicit operator LayerMask (int mask) {
			return new LayerMask { mask = mask };
		}
	}

	public struct Ray {
		public Vector3 origin;
	}

	public struct RaycastHit {
		public Transform transform;
	}

	public static class Physics {
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		// moves the rigidbodies, then calls OnTriggerEnter on both objects where a trigger begins to overlap
		internal static void Step () {
			foreach (Rigidbody r in Object.FindObjectsOfType<Rigidbody>()) {
				r.transform.position += r.velocity * Time.deltaTime;
			}
			Collider[] all = Object.FindObjectsOfType<Collider>();
			Bounds[] box = all.Select(c => c.bounds).ToArray();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Length; i++) {
				for (int j = i + 1; j < all.Length; j++) {
					Collider a = all[i], b = all[j];
					// Any pair with a trigger counts here, rigidbody or not; Unity needs a
					// rigidbody on one of the two. No exit or collision callbacks are sent.
					if ((a.isTrigger || b.isTrigger) && Overlap(box[i], box[j])) {
						now.Add((a, b));
						if (!touching.Contains((a, b))) {
							Enter(a, b);
							Enter(b, a);
						}
					}
				}
			}
			touching = now;
		}
		static bool Overlap (Bounds a, Bounds b) {
			Vector3 d = a.center - b.center, e = a.extents + b.extents;
			return Mathf.Abs(d.x) < e.x && Mathf.Abs(d.y) < e.y && Mathf.Abs(d.z) < e.z;
		}
		static void Enter (Collider c, Collider other) {
			foreach (MonoBehaviour b in c.gameObject.components.OfType<MonoBehaviour>().ToArray()) Engine.Call(b, "OnTriggerEnter", other);
		}

		// the nearest collider on the mask's layers that the ray meets within maxDistance
		public static bool Raycast (Ray ray, out RaycastHit hit, float maxDistance = Mathf.Infinity, int layerMask = -1) {
			Collider c = Object.FindObjectsOfType<Collider>()
				.Where(k => Mathf.Abs(ray.origin.x - k.bounds.center.x) <= k.bounds.extents.x && Mathf.Abs(ray.origin.z - k.bounds.center.z) <= k.bounds.extents.z)
				.Where(k => (layerMask & 1 << k.gameObject.layer) != 0 && ray.origin.y - k.bounds.center.y - k.bounds.extents.y <= maxDistance)
				.OrderByDescending(k => k.bounds.center.y + k.bounds.extents.y).FirstOrDefault();
			hit = new RaycastHit { transform = c?.transform };
			return c != null;
		}
	}

	public class Camera : Behaviour {
		public static Camera main {
			get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(); }
		}
		public Ray ScreenPointToRay (Vector2 point) {
			return new Ray { origin = new Vector3(point.x, transform.position.y, point.y) };
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	// the host sets each frame's touches
	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static int touchCount {
			get { return touches.Length; }
		}
		public static Touch GetTouch (int index) {
			return touches[index];
		}
		// true in a frame where a touch begins, as Unity's mouse simulation makes it
		public static bool GetMouseButtonDown (int button) {
			return button == 0 && touches.Any(t => t.phase == TouchPhase.Began);
		}
	}
}
