// Stand-in for the Unity engine (UnityEngine): box colliders, ray casts and cameras. No rigid-body
// dynamics: colliders are boxes around their object's position, and Host sends their contacts.
using System;

namespace UnityEngine {
	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
	}

	public class Collision {
		public Collider collider;
		public GameObject gameObject;
	}

	public class Rigidbody : Component {
		public bool isKinematic;
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
			return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			Vector3 d = direction * (1 / direction.magnitude);
			float nearest = maxDistance;
			foreach (BoxCollider box in Host.Colliders()) {
				Vector3 c = box.transform.position - origin, h = box.size * 0.5f;
				float[] o = { c.x, c.y, c.z }, dir = { d.x, d.y, d.z }, e = { h.x, h.y, h.z };
				float near = 0, far = nearest;
				for (int i = 0; i < 3; i++) {
					if (dir[i] == 0) {
						if (Math.Abs(o[i]) > e[i]) far = -1;
						continue;
					}
					float t1 = (o[i] - e[i]) / dir[i], t2 = (o[i] + e[i]) / dir[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far) {
					nearest = near;
					hitInfo.collider = box;
				}
			}
			return hitInfo.collider != null;
		}

		internal static bool Overlap(BoxCollider a, BoxCollider b) {
			Vector3 d = a.transform.position - b.transform.position, s = (a.size + b.size) * 0.5f;
			// These boxes ignore rotation, localScale and a center offset, all of which Unity's
			// BoxCollider follows.
			return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
		}
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;

		public static Camera main {
			get {
				GameObject o = Host.objects.Find(g => g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() != null);
				return o == null ? null : o.GetComponent<Camera>();
			}
		}

		public Ray ScreenPointToRay(Vector3 position) {
			Quaternion r = transform.rotation;
			// Screen units act as world units along the camera's axes, with no perspective, unlike
			// Unity's ray through a pixel.
			return new Ray(transform.position + r * Vector3.right * position.x + r * Vector3.up * position.y, transform.forward);
		}
	}
}
