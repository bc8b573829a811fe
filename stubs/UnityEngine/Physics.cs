// A plain stand-in for the Unity engine: bodies and colliders as boxes. Nothing moves by itself:
// the host moves bodies; the step only tells overlapping boxes that they touch.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Rigidbody : Component {
		public float mass = 1, drag;
		/// <summary>
		/// Velocity is only stored here: nothing integrates it and useGravity is ignored. Unity's
		/// physics moves the body by its velocity and applies gravity.
		/// </summary>
		public Vector3 velocity, centerOfMass, inertiaTensor;
		public Quaternion inertiaTensorRotation = Quaternion.identity;
		public bool useGravity = true;
		public Vector3 position { get { return transform.position; } }

		public void AddRelativeForce(float x, float y, float z) {
			velocity += transform.rotation * new Vector3(x, y, z) / mass * Time.deltaTime;
		}

		public void MoveRotation(Quaternion rot) {
			transform.rotation = rot;
		}
	}

	public class Collider : Component {
		public bool isTrigger;
		public Vector3 size = new Vector3(1, 1, 1);	// (host) the box around the transform's position

		internal Vector3 min { get { return transform.position - size / 2; } }
		internal Vector3 max { get { return transform.position + size / 2; } }

		internal Rigidbody body {
			get {
				for (Transform t = transform; t != null; t = t.parent)
					if (t.rigidbody != null) return t.rigidbody;
				return null;
			}
		}

		/// <summary>
		/// Boxes stay lined up with the world axes here and ignore rotation, unlike Unity's
		/// BoxCollider, which turns with its transform.
		/// </summary>
		internal bool Overlaps(Collider other) {
			Vector3 a = min, b = max, c = other.min, d = other.max;
			return a.x < d.x && c.x < b.x && a.y < d.y && c.y < b.y && a.z < d.z && c.z < b.z;
		}

		internal bool Holds(Vector3 p) {
			Vector3 a = min, b = max;
			return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
		}
	}

	public class WheelCollider : Collider {
		public Vector3 center;
		public float radius, suspensionDistance, steerAngle, rpm;

		public bool GetGroundHit(out WheelHit hit) {
			RaycastHit ground;
			// The hit is always empty here, whereas Unity fills in the contact point, normal and
			// collider.
			hit = new WheelHit();
			return Physics.Raycast(transform.TransformPoint(center), -transform.up, out ground, suspensionDistance + radius);
		}
	}

	public struct WheelHit { }

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public struct ContactPoint {
		public Collider thisCollider, otherCollider;
	}

	public class Collision {
		public Collider collider;
		public ContactPoint[] contacts;
	}

	public static class Physics {
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask = -1) {
			Vector3 d = direction.normalized;
			hit = new RaycastHit { distance = maxDistance };
			foreach (Collider c in Engine.Live<Collider>()) {
				if ((layerMask & 1 << c.gameObject.layer) == 0 || c.Holds(origin)) continue;
				float near = 0, far = maxDistance;
				Vector3 lo = c.min, hi = c.max;
				if (Slab(origin.x, d.x, lo.x, hi.x, ref near, ref far) && Slab(origin.y, d.y, lo.y, hi.y, ref near, ref far)
					&& Slab(origin.z, d.z, lo.z, hi.z, ref near, ref far) && near <= hit.distance) {
					hit.collider = c;
					hit.distance = near;
					hit.point = origin + d * near;
				}
			}
			return hit.collider != null;
		}

		// Narrows [near, far] to where the ray is between lo and hi on one axis.
		static bool Slab(float o, float d, float lo, float hi, ref float near, ref float far) {
			if (d == 0) return o >= lo && o <= hi;
			float t1 = (lo - o) / d, t2 = (hi - o) / d;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}

		// (host) one physics step: trigger and collision messages for the boxes that overlap.
		internal static void Step() {
			List<Collider> cols = Engine.Live<Collider>();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++) {
					Collider a = cols[i], b = cols[j];
					if (a.body == b.body) continue;
					bool trigger = a.isTrigger || b.isTrigger, was = touching.Contains((a, b));
					if (!a.Overlaps(b)) {
						if (was && trigger) {
							Send(a, "OnTriggerExit", b);
							Send(b, "OnTriggerExit", a);
						}
						continue;
					}
					now.Add((a, b));
					if (trigger) {
						Send(a, was ? "OnTriggerStay" : "OnTriggerEnter", b);
						Send(b, was ? "OnTriggerStay" : "OnTriggerEnter", a);
					} else {
						Send(a, was ? "OnCollisionStay" : "OnCollisionEnter", Hit(a, b));
						Send(b, was ? "OnCollisionStay" : "OnCollisionEnter", Hit(b, a));
					}
				}
			touching = now;
		}

		static Collision Hit(Collider self, Collider other) {
			return new Collision { collider = other, contacts = new[] { new ContactPoint { thisCollider = self, otherCollider = other } } };
		}

		static void Send(Collider c, string method, object value) {
			Rigidbody body = c.body;
			(body != null ? body.gameObject : c.gameObject).SendMessage(method, value);
		}
	}
}
