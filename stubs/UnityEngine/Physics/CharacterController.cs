// Part of the engine stand-in (UnityEngine): CharacterController, a collider moved by the game's own Move calls,
// which stop at solid colliders, report what they met and pass the triggers they enter or leave.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// An upright capsule (tested as its box) that moves only through <see cref="Move"/>. A move climbs by
	/// stepOffset, slides sideways, then comes down (the engine's up, side and down passes), each pass stopping at
	/// the first solid collider; it records where it touched (for isGrounded), calls OnControllerColliderHit on the
	/// controller's scripts for each collider met, and sends trigger enter and exit for the triggers it enters or
	/// leaves. Colliders on the controller's own object and its children do not stop it.
	/// </summary>
	public class CharacterController : Collider
	{
		[SerializeField] private float m_Height = 2f;
		[SerializeField] private float m_Radius = 0.5f;
		[SerializeField] private Vector3 m_Center = Vector3.zero;
		[SerializeField] private float m_SlopeLimit = 45f;
		[SerializeField] private float m_StepOffset = 0.3f;
		[System.NonSerialized] private Vector3 m_Velocity;
		[System.NonSerialized] private CollisionFlags m_CollisionFlags;
		[System.NonSerialized] private float m_FallSpeed;

		/// <summary>The capsule's height.</summary>
		public float height
		{
			get { return m_Height; }
			set { m_Height = value; }
		}

		/// <summary>The capsule's radius.</summary>
		public float radius
		{
			get { return m_Radius; }
			set { m_Radius = value; }
		}

		/// <summary>The capsule's centre in the object's local space.</summary>
		public Vector3 center
		{
			get { return m_Center; }
			set { m_Center = value; }
		}

		/// <summary>The steepest slope, in degrees, the controller walks up (kept; boxes have no slopes).</summary>
		public float slopeLimit
		{
			get { return m_SlopeLimit; }
			set { m_SlopeLimit = value; }
		}

		/// <summary>The highest ledge the controller steps onto while moving sideways.</summary>
		public float stepOffset
		{
			get { return m_StepOffset; }
			set { m_StepOffset = value; }
		}

		/// <summary>How fast the last move actually went (its displacement over the frame time).</summary>
		public Vector3 velocity
		{
			get { return m_Velocity; }
		}

		/// <summary>Whether the last move touched ground below.</summary>
		public bool isGrounded
		{
			get { return (m_CollisionFlags & CollisionFlags.Below) != 0; }
		}

		/// <summary>Moves by the motion, stopped by solid colliders; answers where it touched them.</summary>
		public CollisionFlags Move(Vector3 motion)
		{
			if (!IsLive)
			{
				return CollisionFlags.None;
			}

			Transform t = owner.transform;
			Bounds box = WorldBounds();
			Vector3 startCenter = box.center;
			Vector3 horizontal = new Vector3(motion.x, 0f, motion.z);
			float lift = motion.y <= 0f && horizontal.sqrMagnitude > 0f ? Mathf.Max(m_StepOffset, 0f) : 0f;
			Bounds region = box;
			region.Expand(new Vector3(Mathf.Abs(motion.x), Mathf.Abs(motion.y) + lift, Mathf.Abs(motion.z)) * 2f + Vector3.one * PhysicsWorld.Skin * 4f);
			List<PhysicsWorld.Obstacle> obstacles = PhysicsWorld.Obstacles(region, IsOwn);
			PhysicsWorld.Depenetrate(ref box, obstacles);

			CollisionFlags flags = CollisionFlags.None;
			List<ControllerColliderHit> hits = new List<ControllerColliderHit>();
			int blocker;

			// Up: the upward part of the motion, or the step climb.
			float up = Mathf.Max(motion.y, 0f) + lift;
			float lifted = PhysicsWorld.SweepAxis(ref box, 1, up, obstacles, out blocker);
			if (blocker >= 0 && motion.y > 0f)
			{
				flags |= CollisionFlags.Above;
				hits.Add(Hit(box, obstacles[blocker], 1, up));
			}

			// Sides, one axis after the other, so the controller slides along what stops it.
			for (int axis = 0; axis < 3; axis += 2)
			{
				PhysicsWorld.SweepAxis(ref box, axis, motion[axis], obstacles, out blocker);
				if (blocker >= 0)
				{
					flags |= CollisionFlags.Sides;
					hits.Add(Hit(box, obstacles[blocker], axis, motion[axis]));
				}
			}

			// Down: back by the climb, plus the downward part of the motion.
			float down = (motion.y > 0f ? 0f : lifted) + Mathf.Max(-motion.y, 0f);
			if (down > 0f)
			{
				PhysicsWorld.SweepAxis(ref box, 1, -down, obstacles, out blocker);
				if (blocker >= 0)
				{
					flags |= CollisionFlags.Below;
					hits.Add(Hit(box, obstacles[blocker], 1, -down));
				}
			}

			Vector3 displacement = box.center - startCenter;
			t.position += displacement;
			float dt = Time.deltaTime;
			m_Velocity = dt > 0f ? displacement / dt : Vector3.zero;
			m_CollisionFlags = flags;

			foreach (ControllerColliderHit hit in hits)
			{
				if (destroyed || owner == null)
				{
					break;
				}

				PhysicsWorld.Send(owner, "OnControllerColliderHit", hit);
			}

			if (IsLive)
			{
				PhysicsWorld.UpdateTriggers(this);
			}

			return flags;
		}

		/// <summary>
		/// Moves at the speed (units a second) along the ground, with gravity gathering while in the air; answers
		/// whether it is grounded.
		/// </summary>
		public bool SimpleMove(Vector3 speed)
		{
			float dt = Time.deltaTime;
			float gravity = PhysicsWorld.gravity.y;
			m_FallSpeed = isGrounded ? gravity * dt : m_FallSpeed + gravity * dt;
			Move(new Vector3(speed.x * dt, m_FallSpeed * dt, speed.z * dt));
			if (isGrounded)
			{
				m_FallSpeed = 0f;
			}

			return isGrounded;
		}

		// ----- The engine's side -----

		private bool IsOwn(Collider c)
		{
			return c == this || c.owner.transform.IsChildOf(owner.transform);
		}

		/// <summary>
		/// What the pass met: the point on the face that stopped it, and the surface's normal there — the face's,
		/// or for a mesh collider the normal of its triangle in line with the point (a slope's, not its box's).
		/// </summary>
		private ControllerColliderHit Hit(Bounds box, PhysicsWorld.Obstacle obstacle, int axis, float delta)
		{
			Vector3 point = PhysicsWorld.ContactPoint(box, obstacle.bounds, axis, delta);
			Vector3 normal = PhysicsWorld.FaceNormal(axis, delta);
			MeshCollider mesh = obstacle.collider as MeshCollider;
			if (mesh != null && !mesh.convex)
			{
				float reach = obstacle.bounds.size[axis] + 1f;
				RaycastHit surface;
				if (mesh.Raycast(new Ray(point + normal * reach, -normal), out surface, reach * 2f))
				{
					normal = surface.normal;
				}
			}

			return new ControllerColliderHit(obstacle.collider, point, normal);
		}

		internal override Bounds WorldBounds()
		{
			Transform t = owner.transform;
			Vector3 scale = t.lossyScale;
			float r = Mathf.Abs(m_Radius) * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.z));
			float halfHeight = Mathf.Max(Mathf.Abs(m_Height) * 0.5f * Mathf.Abs(scale.y), r);
			return new Bounds(t.TransformPoint(m_Center), new Vector3(r, halfHeight, r) * 2f);
		}
	}
}
