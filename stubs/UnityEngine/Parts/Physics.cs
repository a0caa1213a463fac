// Plain stand-in for Unity's physics: colliders are oriented boxes in world space, no simulation.
// Raycast and OverlapSphere test those boxes; CharacterController.Move lands on the tops of solid
// colliders and sends trigger enter/exit messages. Rigidbody and Collision hold data only.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CollisionFlags { None = 0, Below = 4 }

	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2 }

	// An oriented box: centre, unit axes and half extents.
	internal struct Box
	{
		public Vector3 c, x, y, z, e;

		public Vector3 Reach
		{
			get { return new Vector3(Ext(x.x, y.x, z.x), Ext(x.y, y.y, z.y), Ext(x.z, y.z, z.z)); }
		}

		float Ext(float a, float b, float d)
		{
			return Mathf.Abs(a) * e.x + Mathf.Abs(b) * e.y + Mathf.Abs(d) * e.z;
		}

		public float Top { get { return c.y + Reach.y; } }

		public float Bottom { get { return c.y - Reach.y; } }

		public float Project(Vector3 l)
		{
			return Mathf.Abs(Vector3.Dot(x, l)) * e.x + Mathf.Abs(Vector3.Dot(y, l)) * e.y + Mathf.Abs(Vector3.Dot(z, l)) * e.z;
		}

		public Vector3 Axis(int i)
		{
			return i == 0 ? x : i == 1 ? y : z;
		}

		public float Half(int i)
		{
			return i == 0 ? e.x : i == 1 ? e.y : e.z;
		}

		// Separating axis test of two boxes (face axes, then edge cross products); touching counts as overlapping.
		public bool Overlaps(Box b)
		{
			Vector3 d = b.c - c;
			for (int i = 0; i < 6; i++)
			{
				if (Apart(b, d, i < 3 ? Axis(i) : b.Axis(i - 3)))
				{
					return false;
				}
			}
			for (int i = 0; i < 9; i++)
			{
				Vector3 k = Vector3.Cross(Axis(i / 3), b.Axis(i % 3));
				if (k.sqrMagnitude > 1e-8f && Apart(b, d, k))
				{
					return false;
				}
			}
			return true;
		}

		bool Apart(Box b, Vector3 d, Vector3 l)
		{
			return Mathf.Abs(Vector3.Dot(d, l)) > Project(l) + b.Project(l) + 1e-5f;
		}

		public Vector3 Closest(Vector3 p)
		{
			Vector3 d = p - c;
			return c + x * Mathf.Clamp(Vector3.Dot(d, x), -e.x, e.x) + y * Mathf.Clamp(Vector3.Dot(d, y), -e.y, e.y)
				+ z * Mathf.Clamp(Vector3.Dot(d, z), -e.z, e.z);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Bounds bounds
		{
			get
			{
				Box b = WorldBox();
				return new Bounds(b.c, b.Reach * 2f);
			}
		}

		// The collider's box in local space; a bare Collider is a unit cube.
		internal virtual void LocalBox(out Vector3 center, out Vector3 size)
		{
			center = Vector3.zero;
			size = Vector3.one;
		}

		internal Box WorldBox()
		{
			Vector3 lc, ls;
			LocalBox(out lc, out ls);
			Transform t = transform;
			Vector3 s = t.lossyScale;
			Quaternion q = t.rotation;
			Box b = new Box();
			b.c = t.TransformPoint(lc);
			b.x = q * Vector3.right;
			b.y = q * Vector3.up;
			b.z = q * Vector3.forward;
			b.e = new Vector3(Mathf.Abs(ls.x * s.x), Mathf.Abs(ls.y * s.y), Mathf.Abs(ls.z * s.z)) * 0.5f;
			return b;
		}

		internal static Vector3 AxisSize(int direction, float radius, float height)
		{
			float d = radius * 2f, h = Mathf.Max(height, d);
			return new Vector3(direction == 0 ? h : d, direction == 1 ? h : d, direction == 2 ? h : d);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override void LocalBox(out Vector3 c, out Vector3 s)
		{
			c = center;
			s = size;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override void LocalBox(out Vector3 c, out Vector3 s)
		{
			c = center;
			s = Vector3.one * radius * 2f;
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;

		internal override void LocalBox(out Vector3 c, out Vector3 s)
		{
			c = center;
			s = AxisSize(direction, radius, height);
		}
	}

	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;

		bool _grounded;
		Vector3 _velocity;
		CollisionFlags _flags;
		[System.NonSerialized]
		List<Collider> _triggers = new List<Collider>();

		public bool isGrounded { get { return _grounded; } }
		public Vector3 velocity { get { return _velocity; } }

		internal override void LocalBox(out Vector3 c, out Vector3 s)
		{
			c = center;
			s = AxisSize(1, radius, height);
		}

		// True for this object's own colliders and those below it.
		bool Own(Collider c)
		{
			for (Transform t = c.transform; t != null; t = t.parent)
			{
				if (t == transform)
				{
					return true;
				}
			}
			return false;
		}

		// Moves by motion; lands on the highest solid top passed on the way down (the controller is
		// taken as upright, turned about y only). Side contacts are not resolved.
		public CollisionFlags Move(Vector3 motion)
		{
			const float Eps = 1e-3f;
			Transform t = transform;
			Vector3 start = t.position;
			float oldBottom = WorldBox().Bottom;
			t.position = start + motion;
			Box to = WorldBox();
			float newBottom = to.Bottom;
			float low = Mathf.Min(oldBottom, newBottom) - Eps, high = Mathf.Max(to.Top, oldBottom);
			Box swept = to;
			swept.y = Vector3.up;
			swept.c.y = (low + high) * 0.5f;
			swept.e.y = (high - low) * 0.5f;

			List<Collider> live = Physics.Live();
			live.RemoveAll(Own);
			float best = float.NegativeInfinity;
			foreach (Collider c in live)
			{
				if (c.isTrigger)
				{
					continue;
				}
				Box b = c.WorldBox();
				float top = b.Top;
				if (top <= oldBottom + Eps && top >= newBottom - Eps && top > best && swept.Overlaps(b))
				{
					best = top;
				}
			}
			_grounded = best > float.NegativeInfinity;
			if (_grounded)
			{
				t.position = t.position + Vector3.up * (best - newBottom);
			}
			_flags = _grounded ? CollisionFlags.Below : CollisionFlags.None;
			_velocity = Time.deltaTime > 0f ? (t.position - start) / Time.deltaTime : Vector3.zero;

			Box now = WorldBox();
			List<Collider> inside = new List<Collider>();
			foreach (Collider c in live)
			{
				if (c.isTrigger && now.Overlaps(c.WorldBox()))
				{
					inside.Add(c);
				}
			}
			List<Collider> before = _triggers;
			_triggers = inside;
			foreach (Collider c in before)
			{
				// A trigger switched off or destroyed meanwhile gets no exit, as in Unity.
				if (!inside.Contains(c) && Physics.IsLive(c))
				{
					Touch("OnTriggerExit", c);
				}
			}
			foreach (Collider c in inside)
			{
				if (!before.Contains(c))
				{
					Touch("OnTriggerEnter", c);
				}
			}
			return _flags;
		}

		// As in Unity, trigger messages wait for the next physics step (Engine.Frame, before Update).
		void Touch(string message, Collider trigger)
		{
			Physics.pendingTriggers.Add(() =>
			{
				if (!this || !trigger) return;
				gameObject.SendMessage(message, trigger, SendMessageOptions.DontRequireReceiver);
				trigger.gameObject.SendMessage(message, this, SendMessageOptions.DontRequireReceiver);
			});
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		Vector3 _direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			_direction = direction.normalized;
		}

		public Vector3 direction
		{
			get { return _direction; }
			set { _direction = value.normalized; }
		}
	}

	public struct RaycastHit
	{
		public float distance;
		public Collider collider;
	}

	public class Physics
	{
		public const int DefaultRaycastLayers = -5;
		public const int AllLayers = -1;

		internal static readonly List<System.Action> pendingTriggers = new List<System.Action>();

		internal static void SendTriggers()
		{
			var due = pendingTriggers.ToArray();
			pendingTriggers.Clear();
			foreach (var send in due) send();
		}

		internal static bool IsLive(Collider c)
		{
			return c && c.enabled && c.gameObject.activeInHierarchy;
		}

		internal static List<Collider> Live()
		{
			List<Collider> list = new List<Collider>();
			foreach (Collider c in Engine.Live(typeof(Collider)))
			{
				if (c.enabled)
				{
					list.Add(c);
				}
			}
			return list;
		}

		static bool InMask(Collider c, int layerMask)
		{
			return (layerMask & (1 << c.gameObject.layer)) != 0;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider c in Live())
			{
				RaycastHit h;
				if (InMask(c, layerMask) && Hit(c, ray, out h) && h.distance <= maxDistance && (!found || h.distance < hitInfo.distance))
				{
					hitInfo = h;
					found = true;
				}
			}
			return found;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
		}

		// Slab test in the box's frame; a ray starting inside a collider does not hit it, as in Unity.
		static bool Hit(Collider c, Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Box b = c.WorldBox();
			Vector3 rel = ray.origin - b.c;
			float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float o = Vector3.Dot(rel, b.Axis(i)), d = Vector3.Dot(ray.direction, b.Axis(i)), ext = b.Half(i);
				if (Mathf.Abs(d) < 1e-9f)
				{
					if (Mathf.Abs(o) > ext)
					{
						return false;
					}
					continue;
				}
				float t1 = (-ext - o) / d, t2 = (ext - o) / d;
				if (Mathf.Min(t1, t2) > tMin)
				{
					tMin = Mathf.Min(t1, t2);
				}
				tMax = Mathf.Min(tMax, Mathf.Max(t1, t2));
			}
			if (tMin < 0f || tMax < tMin)
			{
				return false;
			}
			hit.distance = tMin;
			hit.collider = c;
			return true;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Live())
			{
				if (InMask(c, layerMask) && (c.WorldBox().Closest(position) - position).sqrMagnitude <= radius * radius)
				{
					found.Add(c);
				}
			}
			return found.ToArray();
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public bool useGravity = true;
		public bool isKinematic;
		public bool freezeRotation;

		// No simulation: only velocity changes and impulses change the recorded velocity.
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.VelocityChange)
			{
				velocity += force;
			}
			else if (mode == ForceMode.Impulse)
			{
				velocity += force / mass;
			}
		}
	}

	public class Collision
	{
		public Collider collider { get; set; }
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
	}
}
