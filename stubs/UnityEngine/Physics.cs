// Engine stand-in (UnityEngine): 2D physics as plain hit tests of the colliders' bounds, bodies
// that move by their velocity, springs and distance joints, solid contacts between moving bodies and colliders,
// and the trigger and collision messages; 3D triggers by the same bounds tests.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		public PhysicsMaterial2D sharedMaterial;
		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
		protected virtual Vector2 Size { get { return Vector2.one; } }
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.TransformPoint(offset), new Vector3(Math.Abs(Size.x * s.x), Math.Abs(Size.y * s.y), 1));
			}
		}
		/// <summary>
		/// The test uses the box from bounds, which follows the transform's position and scale but
		/// ignores its rotation; Unity tests the collider's actual shape.
		/// </summary>
		public bool OverlapPoint(Vector2 p) { return enabled && gameObject.activeInHierarchy && Contains(p); }
		internal virtual bool Contains(Vector2 p) { Bounds b = bounds; return b.Contains(new Vector3(p.x, p.y, b.center.z)); }
		public bool IsTouching(Collider2D o) { return Physics2D.Touching(this, o); }
	}
	public class BoxCollider2D : Collider2D { public Vector2 size = Vector2.one; protected override Vector2 Size { get { return size; } } }
	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		protected override Vector2 Size { get { return new Vector2(radius * 2, radius * 2); } }
		internal override bool Contains(Vector2 p) { Bounds b = bounds; return ((Vector2)b.center - p).magnitude <= b.extents.x; }
	}
	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points = new Vector2[0];
		public int pathCount = 1;
		/// <summary>
		/// The index is ignored, so every path index returns the same single point array; Unity
		/// returns the path at that index.
		/// </summary>
		public Vector2[] GetPath(int i) { return points; }
		/// <summary>
		/// The index is ignored and pathCount is left unchanged; Unity sets the path at that index.
		/// </summary>
		public void SetPath(int i, Vector2[] p) { points = p; }
		protected override Vector2 Size
		{
			get
			{
				if (points.Length == 0) return Vector2.one;
				return new Vector2(points.Max(p => Math.Abs(p.x)) * 2, points.Max(p => Math.Abs(p.y)) * 2);
			}
		}
	}
	/// <summary>
	/// Size is not overridden, so the bounds are a unit box whatever the points are; Unity builds
	/// an edge collider's bounds from its points.
	/// </summary>
	public class EdgeCollider2D : Collider2D { public Vector2[] points = new Vector2[0]; }
	public class Collider : Behaviour
	{
		public bool isTrigger;
		protected virtual Vector3 Size { get { return Vector3.one; } }
		protected virtual Vector3 Center { get { return Vector3.zero; } }
		public Bounds bounds
		{
			get
			{
				Vector3 s = Vector3.Scale(Size, transform.lossyScale);
				return new Bounds(transform.TransformPoint(Center), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
	}
	public class BoxCollider : Collider { public Vector3 size = Vector3.one, center; protected override Vector3 Size { get { return size; } } protected override Vector3 Center { get { return center; } } }
	/// <summary>
	/// There is no center, so the sphere is always centred on its transform; Unity's SphereCollider
	/// has a center offset.
	/// </summary>
	public class SphereCollider : Collider { public float radius = 0.5f; protected override Vector3 Size { get { return Vector3.one * radius * 2; } } }
	public class PhysicsMaterial2D : Object { public float bounciness, friction = 0.4f; }

	public enum ForceMode2D { Force, Impulse }
	public enum RigidbodyType2D { Dynamic, Kinematic, Static }
	public enum CollisionDetectionMode2D { None, Discrete = 0, Continuous }
	public enum RigidbodySleepMode2D { NeverSleep, StartAwake, StartAsleep }
	[Flags] public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezePosition = 3, FreezeAll = 7 }
	/// <summary>Moves by its velocity each frame; a dynamic body falls by gravity times its scale.</summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity, mass = 1, drag, angularDrag = 0.05f, gravityScale = 1, inertia = 1;
		public bool isKinematic, freezeRotation, simulated = true, useAutoMass;
		/// <summary>
		/// Static is stored as kinematic, so reading bodyType never gives Static; Unity keeps the
		/// three types apart.
		/// </summary>
		public RigidbodyType2D bodyType { get { return isKinematic ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; } set { isKinematic = value != RigidbodyType2D.Dynamic; } }
		public CollisionDetectionMode2D collisionDetectionMode;
		public RigidbodySleepMode2D sleepMode;
		public RigidbodyConstraints2D constraints;
		public Vector2 position { get { return transform.position; } set { transform.position = value; } }
		public float rotation { get { return transform.eulerAngles.z; } set { transform.eulerAngles = new Vector3(0, 0, value); } }
		public void AddForce(Vector2 f) { AddForce(f, ForceMode2D.Force); }
		public void AddForce(Vector2 f, ForceMode2D mode) { if (!isKinematic) velocity += mode == ForceMode2D.Impulse ? f / mass : f / mass * Time.fixedDeltaTime; }
		/// <summary>
		/// The position is ignored, so no torque is added; Unity also spins the body when the point
		/// is off its centre of mass.
		/// </summary>
		public void AddForceAtPosition(Vector2 f, Vector2 p) { AddForce(f); }
		public void AddForceAtPosition(Vector2 f, Vector2 p, ForceMode2D mode) { AddForce(f, mode); }
		public void AddRelativeForce(Vector2 f) { AddForce(transform.TransformDirection(f)); }
		public void AddTorque(float t) { AddTorque(t, ForceMode2D.Force); }
		public void AddTorque(float t, ForceMode2D mode) { if (!isKinematic && !freezeRotation) angularVelocity += mode == ForceMode2D.Impulse ? t / inertia : t / inertia * Time.fixedDeltaTime; }
		/// <summary>
		/// The body is placed at once; Unity moves it during the next physics step.
		/// </summary>
		public void MovePosition(Vector2 p) { transform.position = new Vector3(p.x, p.y, transform.position.z); }
		public void MoveRotation(float a) { rotation = a; }
		/// <summary>
		/// A body never sleeps here, and Sleep only zeroes the velocity.
		/// </summary>
		public bool IsSleeping() { return false; }
		public bool IsAwake() { return true; }
		public void Sleep() { velocity = Vector2.zero; }
		public void WakeUp() { }
		internal void Integrate(float dt)
		{
			if (!simulated || isKinematic && velocity == Vector2.zero && angularVelocity == 0) return;
			if (!isKinematic) velocity += Physics2D.gravity * gravityScale * dt;
			velocity *= 1 / (1 + drag * dt);
			if ((constraints & RigidbodyConstraints2D.FreezePositionX) != 0) velocity.x = 0;
			if ((constraints & RigidbodyConstraints2D.FreezePositionY) != 0) velocity.y = 0;
			transform.position += (Vector3)(velocity * dt);
			if (!freezeRotation && (constraints & RigidbodyConstraints2D.FreezeRotation) == 0 && angularVelocity != 0) transform.Rotate(0, 0, angularVelocity * dt);
		}
	}
	public class Joint2D : Behaviour { public Rigidbody2D connectedBody; public bool enableCollision; public float breakForce = float.PositiveInfinity; }
	public class AnchoredJoint2D : Joint2D { public Vector2 anchor, connectedAnchor; public bool autoConfigureConnectedAnchor = true; }
	/// <summary>Pulls its body's anchor toward the connected anchor (a world point when no body is connected), to its distance, as a damped spring of its frequency.</summary>
	public class SpringJoint2D : AnchoredJoint2D
	{
		public float distance = 1, frequency = 1, dampingRatio;
		public bool autoConfigureDistance = true;
		internal void Pull(float dt)
		{
			Rigidbody2D body = GetComponent<Rigidbody2D>();
			if (!enabled || !gameObject.activeInHierarchy || body == null || body.isKinematic || !body.simulated) return;
			Vector2 to = connectedBody != null ? (Vector2)connectedBody.transform.TransformPoint(connectedAnchor) : connectedAnchor;
			Vector2 d = (Vector2)transform.TransformPoint(anchor) - to;
			float len = d.magnitude, w = 2 * Mathf.PI * (frequency > 0 ? frequency : 1 / dt);
			Vector2 stretch = len > 1e-5f ? d - d / len * distance : Vector2.zero;
			// implicit: steady at any frame length
			body.velocity = (body.velocity - stretch * w * w * dt) / (1 + 2 * dampingRatio * w * dt + w * w * dt * dt);
		}
	}
	/// <summary>Holds its body's anchor at its distance (at most that, with maxDistanceOnly) from the connected anchor; the body loses its velocity along the joint.</summary>
	public class DistanceJoint2D : AnchoredJoint2D
	{
		public float distance = 1;
		public bool maxDistanceOnly, autoConfigureDistance = true;
		internal void Hold()
		{
			Rigidbody2D body = GetComponent<Rigidbody2D>();
			if (!enabled || !gameObject.activeInHierarchy || body == null || body.isKinematic || !body.simulated) return;
			Vector2 to = connectedBody != null ? (Vector2)connectedBody.transform.TransformPoint(connectedAnchor) : connectedAnchor;
			Vector2 d = (Vector2)transform.TransformPoint(anchor) - to;
			float len = d.magnitude;
			if (len < 1e-5f || maxDistanceOnly && len <= distance) return;
			transform.position += (Vector3)(d / len * (distance - len));
			body.velocity -= d / len * Vector2.Dot(body.velocity, d / len);
		}
	}
	/// <summary>
	/// The stub has no hinge behaviour: nothing constrains the body, and the motor is never driven.
	/// </summary>
	public class HingeJoint2D : AnchoredJoint2D { public bool useMotor; }
	/// <summary>
	/// The force is added to the velocity unscaled by mass or time, and nothing here moves this
	/// body; Unity applies the force over the physics step.
	/// </summary>
	public class Rigidbody : Component { public Vector3 velocity; public bool isKinematic, useGravity = true; public void AddForce(Vector3 f) { velocity += f; } }

	public struct ContactPoint2D { public Vector2 point, normal; public Collider2D collider, otherCollider; }
	public class Collision2D
	{
		public Collider2D collider, otherCollider;
		public Rigidbody2D rigidbody { get { return collider.attachedRigidbody; } }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public ContactPoint2D[] contacts;
		public Vector2 relativeVelocity;
		public bool enabled = true;
	}
	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point, normal;
		public float distance, fraction;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody2D rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
		public static implicit operator bool(RaycastHit2D h) { return h.collider != null; }
	}
	public struct RaycastHit { public Collider collider; public Vector3 point; public Transform transform { get { return collider == null ? null : collider.transform; } } }
	/// <summary>3D physics: no ray hits; each frame, OnTriggerEnter/Stay/Exit(Collider) to both sides of each pair of
	/// colliders whose bounds begin, go on or end overlapping, one of them a trigger and one with a Rigidbody.</summary>
	public sealed class Physics
	{
		/// <summary>
		/// This always returns false with an empty hit; Unity hits 3D colliders.
		/// </summary>
		public static bool Raycast(Ray r, out RaycastHit hit) { hit = new RaycastHit(); return false; }
		public static bool Raycast(Ray r, out RaycastHit hit, float d) { hit = new RaycastHit(); return false; }
		static HashSet<Tuple<Collider, Collider>> contacts = new HashSet<Tuple<Collider, Collider>>();
		internal static void Step()
		{
			List<Collider> all = Object.FindObjectsOfType<Collider>().ToList();
			var now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if ((a.isTrigger || b.isTrigger) && (a.attachedRigidbody != null || b.attachedRigidbody != null) && a.attachedRigidbody != b.attachedRigidbody
						&& a.bounds.Intersects(b.bounds)) now.Add(Tuple.Create(a, b));
				}
			foreach (var p in now) Send(p, contacts.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var p in contacts.Where(p => !now.Contains(p)).ToList()) Send(p, "OnTriggerExit");
			contacts = now;
		}
		static void Send(Tuple<Collider, Collider> p, string msg)
		{
			foreach (var side in new[] { p, Tuple.Create(p.Item2, p.Item1) })
				if (side.Item1 != null && side.Item2 != null)
					foreach (MonoBehaviour m in side.Item1.gameObject.GetComponents<MonoBehaviour>()) if (m.enabled) Engine.Call(m, msg, side.Item2);
		}
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
		/// <summary>
		/// Every name gives layer 0 here; Unity gives each defined layer's index and -1 for an
		/// unknown name.
		/// </summary>
		public static int NameToLayer(string n) { return 0; }
		public static string LayerToName(int l) { return "Default"; }
		/// <summary>
		/// Every name list gives -1, a mask of all layers; Unity sets only the bits of the named
		/// layers.
		/// </summary>
		public static int GetMask(params string[] n) { return -1; }
	}

	/// <summary>Hit tests of the colliders' bounds; each frame, the trigger and collision messages of overlapping pairs.</summary>
	public sealed class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		/// <summary>
		/// No query reads this flag, so queries always hit triggers here.
		/// </summary>
		public static bool queriesHitTriggers = true;
		static HashSet<Tuple<Collider2D, Collider2D>> contacts = new HashSet<Tuple<Collider2D, Collider2D>>();
		static List<Collider2D> All() { return Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToList(); }
		static bool InMask(Collider2D c, int mask) { return mask == -1 || (mask & (1 << c.gameObject.layer)) != 0; }

		public static Collider2D OverlapPoint(Vector2 p) { return OverlapPoint(p, -1); }
		public static Collider2D OverlapPoint(Vector2 p, int mask) { return OverlapPointAll(p, mask).FirstOrDefault(); }
		public static Collider2D[] OverlapPointAll(Vector2 p) { return OverlapPointAll(p, -1); }
		public static Collider2D[] OverlapPointAll(Vector2 p, int mask)
		{
			return All().Where(c => InMask(c, mask) && c.OverlapPoint(p)).OrderByDescending(c => Order(c)).ToArray();
		}
		public static Collider2D OverlapCircle(Vector2 p, float r) { return OverlapCircle(p, r, -1); }
		public static Collider2D OverlapCircle(Vector2 p, float r, int mask)
		{
			return All().FirstOrDefault(c => InMask(c, mask) && Distance(c.bounds, p) <= r);
		}
		/// <summary>
		/// This overload takes no mask, so every enabled collider is tested.
		/// </summary>
		public static Collider2D[] OverlapCircleAll(Vector2 p, float r) { return All().Where(c => Distance(c.bounds, p) <= r).ToArray(); }
		public static Collider2D OverlapArea(Vector2 a, Vector2 b) { var box = new Bounds((a + b) / 2, Vector3.Max(a - b, b - a)); return All().FirstOrDefault(c => c.bounds.Intersects(box)); }
		static float Distance(Bounds b, Vector2 p)
		{
			float dx = Math.Max(Math.Max(b.min.x - p.x, 0), p.x - b.max.x), dy = Math.Max(Math.Max(b.min.y - p.y, 0), p.y - b.max.y);
			return (float)Math.Sqrt(dx * dx + dy * dy);
		}
		static int Order(Collider2D c) { SpriteRenderer r = c.GetComponent<SpriteRenderer>(); return r == null ? 0 : r.sortingOrder; }

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 dir) { return Raycast(origin, dir, float.PositiveInfinity, -1); }
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 dir, float distance) { return Raycast(origin, dir, distance, -1); }
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 dir, float distance, int mask) { return RaycastAll(origin, dir, distance, mask).FirstOrDefault(); }
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 dir) { return RaycastAll(origin, dir, float.PositiveInfinity, -1); }
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 dir, float distance, int mask = -1)
		{
			if (dir == Vector2.zero || float.IsInfinity(distance) && dir == Vector2.zero) distance = 0;
			// An infinite ray stops at 1000 units here; Unity's ray has no such limit.
			if (float.IsInfinity(distance)) distance = 1000;
			return Segment(origin, origin + dir.normalized * distance, mask);
		}
		public static RaycastHit2D Linecast(Vector2 a, Vector2 b) { return Linecast(a, b, -1); }
		public static RaycastHit2D Linecast(Vector2 a, Vector2 b, int mask) { return Segment(a, b, mask).FirstOrDefault(); }
		static RaycastHit2D[] Segment(Vector2 a, Vector2 b, int mask)
		{
			var hits = new List<RaycastHit2D>();
			float len = (b - a).magnitude;
			// The segment is sampled every 0.05 units, so a hit point lies on the first sample
			// inside the collider, the normal stays zero, and a collider thinner than the step can
			// be missed; Unity returns exact hit points and normals.
			int steps = Math.Max(1, (int)(len / 0.05f));
			foreach (Collider2D c in All().Where(c => InMask(c, mask)))
				for (int i = 0; i <= steps; i++)
				{
					Vector2 p = Vector2.Lerp(a, b, (float)i / steps);
					if (c.OverlapPoint(p)) { hits.Add(new RaycastHit2D { collider = c, point = p, distance = len * i / steps, fraction = (float)i / steps }); break; }
				}
			return hits.OrderBy(h => h.distance).ToArray();
		}
		public static void IgnoreCollision(Collider2D a, Collider2D b) { IgnoreCollision(a, b, true); }
		public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore) { var k = Tuple.Create(a, b); if (ignore) ignored.Add(k); else ignored.Remove(k); }
		/// <summary>
		/// This does nothing here; Unity turns off collisions between the two layers.
		/// </summary>
		public static void IgnoreLayerCollision(int a, int b, bool ignore = true) { }
		static HashSet<Tuple<Collider2D, Collider2D>> ignored = new HashSet<Tuple<Collider2D, Collider2D>>();
		/// <summary>2D: the bounds overlap in x and y, whatever the objects' depth.</summary>
		internal static bool Touching(Collider2D a, Collider2D b, float margin = 0)
		{
			Bounds p = a.bounds, q = b.bounds;
			return p.min.x <= q.max.x + margin && q.min.x <= p.max.x + margin && p.min.y <= q.max.y + margin && q.min.y <= p.max.y + margin;
		}

		/// <summary>Moves the bodies, then sends Enter/Stay/Exit to both sides of each pair that begins, goes on or ends overlapping.</summary>
		internal static void Step()
		{
			SpringJoint2D[] springs = Object.FindObjectsOfType<SpringJoint2D>();
			Rigidbody2D[] bodies = Object.FindObjectsOfType<Rigidbody2D>();
			DistanceJoint2D[] holds = Object.FindObjectsOfType<DistanceJoint2D>();
			// in a few sub-steps, as the engine's fixed step is shorter than a frame
			for (int i = 0; i < 4; i++)
			{
				foreach (SpringJoint2D j in springs) j.Pull(Time.fixedDeltaTime / 4);
				foreach (Rigidbody2D r in bodies) r.Integrate(Time.fixedDeltaTime / 4);
				foreach (DistanceJoint2D j in holds) j.Hold();
			}
			List<Collider2D> all = All();
			var now = new HashSet<Tuple<Collider2D, Collider2D>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider2D a = all[i], b = all[j];
					if (a.attachedRigidbody == null && b.attachedRigidbody == null) continue;
					if (a.attachedRigidbody != null && a.attachedRigidbody == b.attachedRigidbody) continue;
					if (ignored.Contains(Tuple.Create(a, b)) || ignored.Contains(Tuple.Create(b, a))) continue;
					// collision messages come only where one of the bodies is dynamic, trigger messages wherever one has a body
					if (!a.isTrigger && !b.isTrigger && !Moves(a.attachedRigidbody) && !Moves(b.attachedRigidbody)) continue;
					// a contact lasts while the gap stays within the engine's contact offset (0.01), so a body resting on another does not touch it anew each frame
					if (Touching(a, b, contacts.Contains(Tuple.Create(a, b)) ? 0.01f : 0)) now.Add(Tuple.Create(a, b));
				}
			foreach (var p in now) if (!p.Item1.isTrigger && !p.Item2.isTrigger) Separate(p.Item1, p.Item2);
			foreach (var p in now) Send(p, contacts.Contains(p) ? "Stay" : "Enter");
			foreach (var p in contacts.Where(p => !now.Contains(p)).ToList()) if (p.Item1 != null && p.Item2 != null) Send(p, "Exit");
			contacts = now;
		}
		static bool Moves(Rigidbody2D r) { return r != null && !r.isKinematic && r.simulated; }
		/// <summary>Solid contact: the moving bodies are pushed out along the shorter overlap and lose their velocity into each other.</summary>
		static void Separate(Collider2D a, Collider2D b)
		{
			Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
			if (!Moves(ra) && !Moves(rb)) return;
			Bounds p = a.bounds, q = b.bounds;
			float dx = Math.Min(p.max.x, q.max.x) - Math.Max(p.min.x, q.min.x), dy = Math.Min(p.max.y, q.max.y) - Math.Max(p.min.y, q.min.y);
			if (dx <= 0 || dy <= 0) return;
			Vector2 n = dx < dy ? new Vector2(p.center.x < q.center.x ? -dx : dx, 0) : new Vector2(0, p.center.y < q.center.y ? -dy : dy);
			float share = Moves(ra) && Moves(rb) ? 0.5f : 1;
			foreach (var side in new[] { Tuple.Create(ra, n), Tuple.Create(rb, -n) })
			{
				if (!Moves(side.Item1)) continue;
				Vector2 push = side.Item2 * share, dir = push.normalized;
				side.Item1.transform.position += (Vector3)push;
				float into = Vector2.Dot(side.Item1.velocity, dir);
				if (into < 0) side.Item1.velocity -= dir * into;
			}
		}
		static void Send(Tuple<Collider2D, Collider2D> p, string phase)
		{
			Collider2D a = p.Item1, b = p.Item2;
			bool trigger = a.isTrigger || b.isTrigger;
			foreach (var side in new[] { Tuple.Create(a, b), Tuple.Create(b, a) })
			{
				if (side.Item1 == null || side.Item2 == null) continue;
				// The single contact point is the other collider's bounds centre, its normal is
				// zero, and relativeVelocity is never set; Unity gives the real contact points and
				// velocities.
				object arg = trigger ? (object)side.Item2 : new Collision2D { collider = side.Item2, otherCollider = side.Item1, contacts = new[] { new ContactPoint2D { point = side.Item2.bounds.center, collider = side.Item2, otherCollider = side.Item1 } } };
				string msg = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
				foreach (MonoBehaviour m in side.Item1.gameObject.GetComponents<MonoBehaviour>()) if (m.enabled) Engine.Call(m, msg, arg);
			}
		}
	}
}
