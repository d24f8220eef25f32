// Stand-in for Unity's engine (UnityEngine), not Unity itself: rigidbodies and colliders keep the
// values the scripts set. The only physics is Engine moving each awake Rigidbody by its velocity,
// and Physics.Raycast against the boxes of the active BoxColliders.
using System;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionY = 4, FreezeRotationX = 16 }

	public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic }

	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

	public class Rigidbody : Component
	{
		Vector3 moving;
		internal bool sleeping;
		public Vector3 angularVelocity;
		public Vector3 centerOfMass;
		public float drag;
		public float mass = 1;
		public RigidbodyConstraints constraints;
		public CollisionDetectionMode collisionDetectionMode;
		public RigidbodyInterpolation interpolation;

		/// <summary>Setting it wakes a sleeping body.</summary>
		public Vector3 velocity
		{
			get { return moving; }
			set { moving = value; sleeping = false; }
		}

		/// <summary>Forces are not simulated.</summary>
		public void AddForce(Vector3 force) { }

		public void Sleep() { sleeping = true; }

		public bool IsSleeping() { return sleeping; }
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
		public Vector3 center;
	}

	/// <summary>rpm is what the wheel turns at; the start sets it, as the physics would.</summary>
	public class WheelCollider : Collider
	{
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;
		public float rpm;
		public float radius = 0.5f;
	}

	public struct ContactPoint
	{
		public Collider thisCollider;
		public Collider otherCollider;
	}

	public class Collision
	{
		public ContactPoint[] contacts;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform;
		public Rigidbody rigidbody;
		public float distance;
	}

	public static class Physics
	{
		/// <summary>The nearest active box in front of the ray; a box that holds the origin is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit { distance = maxDistance };
			float length = direction.magnitude;
			foreach (GameObject go in Engine.objects)
			{
				BoxCollider box = go.GetComponent<BoxCollider>();
				if (box == null || !go.activeInHierarchy)
					continue;
				Vector3 centre = go.transform.position + go.transform.rotation * box.center;
				float near = float.MinValue, far = float.MaxValue;
				float[] o = { origin.x - centre.x, origin.y - centre.y, origin.z - centre.z };
				float[] d = { direction.x / length, direction.y / length, direction.z / length };
				float[] half = { box.size.x / 2, box.size.y / 2, box.size.z / 2 };
				for (int i = 0; i < 3; i++)
				{
					if (d[i] == 0)
					{
						if (Math.Abs(o[i]) > half[i])
							far = float.MinValue;
						continue;
					}
					float a = (-half[i] - o[i]) / d[i], b = (half[i] - o[i]) / d[i];
					near = Math.Max(near, Math.Min(a, b));
					far = Math.Min(far, Math.Max(a, b));
				}
				if (near >= 0 && near <= far && near < hitInfo.distance)
				{
					Transform t = go.transform;
					while (t != null && t.GetComponent<Rigidbody>() == null)
						t = t.parent;
					hitInfo = new RaycastHit { collider = box, distance = near, rigidbody = t == null ? null : t.GetComponent<Rigidbody>(), transform = t ?? go.transform };
				}
			}
			return hitInfo.collider != null;
		}
	}
}
