// Stand-in for the Unity engine's physics: Rigidbody (forces and torques integrated each frame
// with drag, gravity, constraints, kinematic bodies and maxAngularVelocity, moving its transform),
// Collider with box bounds, Collision as the host reports it, and Physics.Raycast against the
// colliders' bounds. Contacts and triggers are not detected: the host reports them by sending
// OnTriggerEnter or OnCollisionEnter, as the physics engine would.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Only Force and Impulse exist here; Unity also has Acceleration and VelocityChange.
	/// </summary>
	public enum ForceMode { Force, Impulse }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public Vector3 inertiaTensor = Vector3.one;
		public float mass = 1f, drag = 0f, angularDrag = 0.05f, maxAngularVelocity = 7f;
		public bool useGravity = true, isKinematic;
		public int solverIterationCount = 6;
		public RigidbodyConstraints constraints;
		Vector3 force, torque;

		public bool freezeRotation
		{
			get { return (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
			set { constraints = value ? constraints | RigidbodyConstraints.FreezeRotation : constraints & ~RigidbodyConstraints.FreezeRotation; }
		}
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
		public void AddForce(Vector3 f, ForceMode mode)
		{
			if (mode == ForceMode.Impulse) velocity += f / mass; else force += f;
		}
		public void AddTorque(float x, float y, float z) { AddTorque(new Vector3(x, y, z)); }
		public void AddTorque(Vector3 t) { AddTorque(t, ForceMode.Force); }
		public void AddTorque(Vector3 t, ForceMode mode)
		{
			if (mode == ForceMode.Impulse) angularVelocity += PerInertia(t); else torque += t;
		}
		public void AddForceAtPosition(Vector3 f, Vector3 at)
		{
			force += f;
			torque += Vector3.Cross(at - position, f);
		}

		Vector3 PerInertia(Vector3 t) { return new Vector3(t.x / inertiaTensor.x, t.y / inertiaTensor.y, t.z / inertiaTensor.z); }

		internal void Integrate(float dt)
		{
			if (!isKinematic && dt > 0)
			{
				velocity += (force / mass + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
				velocity *= Math.Max(0f, 1f - drag * dt);
				angularVelocity += PerInertia(torque) * dt;
				angularVelocity *= Math.Max(0f, 1f - angularDrag * dt);
				if (angularVelocity.magnitude > maxAngularVelocity)
					angularVelocity = angularVelocity * (maxAngularVelocity / angularVelocity.magnitude);
				RigidbodyConstraints c = constraints;
				velocity = new Vector3(Free(c, RigidbodyConstraints.FreezePositionX, velocity.x), Free(c, RigidbodyConstraints.FreezePositionY, velocity.y), Free(c, RigidbodyConstraints.FreezePositionZ, velocity.z));
				angularVelocity = new Vector3(Free(c, RigidbodyConstraints.FreezeRotationX, angularVelocity.x), Free(c, RigidbodyConstraints.FreezeRotationY, angularVelocity.y), Free(c, RigidbodyConstraints.FreezeRotationZ, angularVelocity.z));
				position += velocity * dt;
				Vector3 turn = angularVelocity * (dt * 180f / (float)Math.PI);
				rotation = Quaternion.Euler(turn.x, turn.y, turn.z) * rotation;
			}
			force = torque = Vector3.zero;
		}

		static float Free(RigidbodyConstraints c, RigidbodyConstraints axis, float v) { return (c & axis) != 0 ? 0f : v; }
	}

	/// <summary>A box collider: size times the transform's scale, around its position.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 size = Vector3.one;

		/// <summary>
		/// The box is tested axis-aligned at the transform's position and ignores rotation, whereas
		/// Unity's box collider turns with its transform. A ray that starts inside the box hits at
		/// distance 0 here, while Unity does not report colliders that a ray starts inside.
		/// </summary>
		internal bool Hit(Vector3 origin, Vector3 dir, out float distance)
		{
			Vector3 half = Vector3.Scale(size, transform.lossyScale) * 0.5f;
			Vector3 c = transform.position;
			float near = 0f, far = float.MaxValue;
			float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z };
			float[] lo = { c.x - Math.Abs(half.x), c.y - Math.Abs(half.y), c.z - Math.Abs(half.z) };
			float[] hi = { c.x + Math.Abs(half.x), c.y + Math.Abs(half.y), c.z + Math.Abs(half.z) };
			distance = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) return false;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far) return false;
			}
			distance = near;
			return true;
		}
	}

	public class Collision
	{
		public Vector3 relativeVelocity;
		public Collider collider;
		public Collision(Collider collider, Vector3 relativeVelocity) { this.collider = collider; this.relativeVelocity = relativeVelocity; }
		public Transform transform { get { return collider.transform; } }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static readonly List<object> ignored = new List<object>();

		public static void IgnoreCollision(Collider a, Collider b) { ignored.Add(Tuple.Create(a, b)); }
		public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			Tuple<int, int> pair = Tuple.Create(layer1, layer2);
			if (ignore) ignored.Add(pair); else ignored.Remove(pair);
		}

		/// <summary>
		/// Pairs match only in the order they were given, so ignoring (9, 8) does not make (8, 9)
		/// report true, unlike Unity, whose layer pairs are symmetric.
		/// </summary>
		public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return ignored.Contains(Tuple.Create(layer1, layer2)); }

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float best = distance;
			Vector3 dir = direction / direction.magnitude;
			foreach (Collider c in Host.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).ToArray())
			{
				float d;
				if (c.enabled && c.Hit(origin, dir, out d) && d <= best)
				{
					best = d;
					hitInfo.collider = c;
					hitInfo.distance = d;
				}
			}
			return hitInfo.collider != null;
		}
	}
}
