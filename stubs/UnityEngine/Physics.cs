// Stand-in for the Unity engine's physics: sphere colliders, triggers, rays and line casts, a
// character controller and rigidbodies that move by their velocity. A plain stand-in.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A sphere of a radius around its transform.</summary>
	public class Collider : Component
	{
		public float radius = 0.5f;
		public bool isTrigger;
		public bool enabled = true;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>() != null)
						return t.GetComponent<Rigidbody>();
				return null;
			}
		}

		internal bool Live
		{
			get { return enabled && gameObject.live && gameObject.activeInHierarchy; }
		}

		internal bool Overlaps(Collider other)
		{
			return Vector3.Distance(transform.position, other.transform.position) < radius + other.radius;
		}
	}

	public class CharacterController : Collider
	{
		/// <summary>Moves by speed x deltaTime, stopping at the colliders it runs into and telling the object of them.</summary>
		public bool SimpleMove(Vector3 speed)
		{
			Vector3 from = transform.position;
			transform.position += new Vector3(speed.x, 0, speed.z) * Time.deltaTime;
			bool blocked = false;
			foreach (Collider c in Physics.Colliders())
				if (c.gameObject != gameObject && !c.isTrigger && Overlaps(c))
				{
					blocked = true;
					SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = c, moveDirection = speed.normalized }, SendMessageOptions.DontRequireReceiver);
				}
			if (blocked)
				transform.position = from;
			return !blocked;
		}
	}

	public class ControllerColliderHit
	{
		public Collider collider;
		public Vector3 moveDirection;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;

		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask)
		{
			return mask.value;
		}

		public static implicit operator LayerMask(int intVal)
		{
			return new LayerMask { value = intVal };
		}
	}

	public static class Physics
	{
		static readonly HashSet<long> inside = new HashSet<long>();
		static readonly List<string> ignored = new List<string>();

		internal static List<Collider> Colliders()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject go in Host.objects.ToArray())
				foreach (Component c in go.components)
					if (c is Collider && ((Collider)c).Live)
						all.Add((Collider)c);
			return all;
		}

		/// <summary>Recorded only.</summary>
		public static void IgnoreLayerCollision(int layer1, int layer2)
		{
			ignored.Add(layer1 + "-" + layer2);
		}

		/// <summary>The nearest collider on the mask that the ray meets, skipping triggers and those it starts in.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = distance;
			foreach (Collider c in Colliders())
			{
				// Triggers are always skipped here, while Unity's raycasts hit triggers under its
				// default settings.
				if (c.isTrigger || (layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				Vector3 m = origin - c.transform.position;
				float b = Vector3.Dot(m, d);
				float k = Vector3.Dot(m, m) - c.radius * c.radius;
				if (k <= 0)
					continue;
				float disc = b * b - k;
				if (disc < 0 || b > 0)
					continue;
				float t = -b - (float)System.Math.Sqrt(disc);
				if (t <= best)
				{
					best = t;
					hitInfo = new RaycastHit { collider = c, point = origin + d * t, distance = t };
				}
			}
			return hitInfo.collider != null;
		}

		public static bool Linecast(Vector3 start, Vector3 end, int layerMask)
		{
			RaycastHit hit;
			return Linecast(start, end, out hit, layerMask);
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			return Raycast(start, end - start, out hitInfo, Vector3.Distance(start, end), layerMask);
		}

		/// <summary>Rigidbodies move by their velocity; OnTriggerEnter goes to a trigger when a collider first overlaps it.</summary>
		internal static void Step()
		{
			List<Collider> all = Colliders();
			foreach (Collider c in all)
			{
				Rigidbody body = c.GetComponent<Rigidbody>();
				// No gravity is applied here, unlike Unity's rigidbodies, which fall by default.
				if (body != null && !body.isKinematic)
					c.transform.position += body.velocity * Time.deltaTime;
			}
			HashSet<long> now = new HashSet<long>();
			foreach (Collider trigger in all)
				if (trigger.isTrigger)
					foreach (Collider other in all)
					{
						if (other == trigger || other.isTrigger || !trigger.Overlaps(other))
							continue;
						long pair = ((long)trigger.GetHashCode() << 32) | (uint)other.GetHashCode();
						now.Add(pair);
						// OnTriggerEnter goes only to the trigger here, while Unity also sends it
						// to the other collider's object. There is no OnTriggerStay or
						// OnTriggerExit.
						if (!inside.Contains(pair))
							trigger.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
					}
			inside.Clear();
			inside.UnionWith(now);
		}

		internal static void Clear()
		{
			inside.Clear();
			ignored.Clear();
		}
	}
}
