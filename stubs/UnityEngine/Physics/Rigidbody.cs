// Part of the engine stand-in (UnityEngine): Rigidbody. A non-kinematic body falls with gravity and moves by its
// velocity each physics step, stopping at solid colliders (no bounce; ground friction slows it), and falls
// asleep once it has rested for a while.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A body moved by the physics step. Its colliders (on its object and on children without a body of their
	/// own) are swept as one box; a resting body sleeps after <see cref="SleepDelay"/> seconds and wakes when a
	/// force, a velocity or a change of kinematic state reaches it, or when what held it up is gone.
	/// </summary>
	public class Rigidbody : Component
	{
		/// <summary>Squared speed below which a body counts as resting.</summary>
		private const float SleepSpeedSqr = 0.01f;

		/// <summary>Seconds of rest before a body sleeps.</summary>
		private const float SleepDelay = 0.4f;

		/// <summary>The friction of the default physics material, slowing a body sliding on the ground.</summary>
		private const float Friction = 0.6f;

		[SerializeField] private float m_Mass = 1f;
		[SerializeField] private float m_AngularDrag = 0.05f;
		[SerializeField] private bool m_UseGravity = true;
		[SerializeField] private bool m_IsKinematic;
		[System.NonSerialized] private Vector3 m_Velocity;
		[System.NonSerialized] private Vector3 m_AngularVelocity;
		[System.NonSerialized] private bool m_Sleeping;
		[System.NonSerialized] private float m_RestTime;

		/// <summary>The velocity at the start of the last step, before anything stopped it.</summary>
		[System.NonSerialized] internal Vector3 impactVelocity;

		/// <summary>The body's velocity.</summary>
		public Vector3 velocity
		{
			get { return m_Velocity; }
			set
			{
				m_Velocity = value;
				if (value != Vector3.zero)
				{
					WakeUp();
				}
			}
		}

		/// <summary>The body's angular velocity, in radians a second.</summary>
		public Vector3 angularVelocity
		{
			get { return m_AngularVelocity; }
			set
			{
				m_AngularVelocity = value;
				if (value != Vector3.zero)
				{
					WakeUp();
				}
			}
		}

		/// <summary>The body's mass.</summary>
		public float mass
		{
			get { return m_Mass; }
			set { m_Mass = Mathf.Max(value, 1e-7f); }
		}

		/// <summary>A kinematic body is not moved by the physics step.</summary>
		public bool isKinematic
		{
			get { return m_IsKinematic; }
			set
			{
				if (m_IsKinematic && !value)
				{
					WakeUp();
				}

				m_IsKinematic = value;
			}
		}

		/// <summary>Adds a force (by default spread over one physics step and divided by the mass).</summary>
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (m_IsKinematic)
			{
				return;
			}

			m_Velocity += Change(force, mode);
			WakeUp();
		}

		/// <summary>Adds a torque, as <see cref="AddForce"/> does (the mass stands for the inertia).</summary>
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			if (m_IsKinematic)
			{
				return;
			}

			m_AngularVelocity += Change(torque, mode);
			WakeUp();
		}

		/// <summary>Whether the body is asleep.</summary>
		public bool IsSleeping()
		{
			return m_Sleeping;
		}

		// ----- The engine's side -----

		private void WakeUp()
		{
			m_Sleeping = false;
			m_RestTime = 0f;
		}

		private Vector3 Change(Vector3 amount, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Acceleration:
					return amount * Time.fixedDeltaTime;
				case ForceMode.Impulse:
					return amount / m_Mass;
				case ForceMode.VelocityChange:
					return amount;
				default:
					return amount * Time.fixedDeltaTime / m_Mass;
			}
		}

		/// <summary>Active in a loaded scene and not destroyed.</summary>
		internal bool IsLive
		{
			get { return !destroyed && owner != null && owner.activeInHierarchy; }
		}

		internal override void OnAttached()
		{
			PhysicsWorld.Add(this);
		}

		internal override void OnDetached()
		{
			PhysicsWorld.Remove(this);
		}

		private bool IsOwn(Collider c)
		{
			return c.attachedRigidbody == this;
		}

		/// <summary>One physics step of a non-kinematic body.</summary>
		internal void Simulate(float dt)
		{
			impactVelocity = m_Velocity;
			List<Collider> solid = new List<Collider>();
			foreach (Collider c in PhysicsWorld.CollidersOf(this, PhysicsWorld.Live()))
			{
				if (!c.isTrigger)
				{
					solid.Add(c);
				}
			}

			if (m_Sleeping)
			{
				if (solid.Count == 0 || IsSupported(solid))
				{
					return;
				}

				WakeUp();
			}

			if (m_UseGravity)
			{
				m_Velocity += PhysicsWorld.gravity * dt;
			}

			m_AngularVelocity *= 1f / (1f + m_AngularDrag * dt);
			impactVelocity = m_Velocity;

			Transform t = owner.transform;
			bool grounded = false;
			if (solid.Count == 0)
			{
				t.position += m_Velocity * dt;
			}
			else
			{
				Bounds box = Union(solid);
				Vector3 start = box.center;
				Vector3 step = m_Velocity * dt;
				Bounds region = box;
				region.Expand(new Vector3(Mathf.Abs(step.x), Mathf.Abs(step.y), Mathf.Abs(step.z)) * 2f + Vector3.one * PhysicsWorld.Skin * 4f);
				List<PhysicsWorld.Obstacle> obstacles = PhysicsWorld.Obstacles(region, IsOwn);
				Vector3 push = PhysicsWorld.Depenetrate(ref box, obstacles);
				for (int axis = 0; axis < 3; axis++)
				{
					if (push[axis] != 0f && push[axis] * m_Velocity[axis] < 0f)
					{
						m_Velocity[axis] = 0f;
					}
				}

				int[] order = { 1, 0, 2 };
				foreach (int axis in order)
				{
					int blocker;
					float delta = m_Velocity[axis] * dt;
					PhysicsWorld.SweepAxis(ref box, axis, delta, obstacles, out blocker);
					if (blocker >= 0)
					{
						m_Velocity[axis] = 0f;
						grounded |= axis == 1 && delta < 0f;
					}
				}

				t.position += box.center - start;
			}

			if (grounded)
			{
				ApplyFriction(dt);
			}

			if (m_AngularVelocity != Vector3.zero)
			{
				float angle = m_AngularVelocity.magnitude * dt * Mathf.Rad2Deg;
				t.rotation = Quaternion.AngleAxis(angle, m_AngularVelocity.normalized) * t.rotation;
			}

			if (m_Velocity.sqrMagnitude < SleepSpeedSqr && m_AngularVelocity.sqrMagnitude < SleepSpeedSqr)
			{
				m_RestTime += dt;
				if (m_RestTime >= SleepDelay)
				{
					m_Sleeping = true;
					m_Velocity = Vector3.zero;
					m_AngularVelocity = Vector3.zero;
				}
			}
			else
			{
				m_RestTime = 0f;
			}
		}

		/// <summary>Slows sliding and turning on the ground by the default material's friction.</summary>
		private void ApplyFriction(float dt)
		{
			Vector3 horizontal = new Vector3(m_Velocity.x, 0f, m_Velocity.z);
			float speed = horizontal.magnitude;
			float slowed = Mathf.Max(0f, speed - Friction * Mathf.Abs(PhysicsWorld.gravity.y) * dt);
			float factor = speed > 0f ? slowed / speed : 0f;
			m_Velocity = new Vector3(horizontal.x * factor, m_Velocity.y, horizontal.z * factor);
			m_AngularVelocity *= factor;
		}

		private static Bounds Union(List<Collider> solid)
		{
			Bounds box = solid[0].WorldBounds();
			for (int i = 1; i < solid.Count; i++)
			{
				box.Encapsulate(solid[i].WorldBounds());
			}

			return box;
		}

		/// <summary>Whether a solid collider still touches the body from below.</summary>
		private bool IsSupported(List<Collider> solid)
		{
			Bounds box = Union(solid);
			Bounds below = box;
			below.center -= new Vector3(0f, PhysicsWorld.Skin * 2f, 0f);
			List<PhysicsWorld.Obstacle> obstacles = PhysicsWorld.Obstacles(below, IsOwn);
			int blocker;
			PhysicsWorld.SweepAxis(ref box, 1, -PhysicsWorld.Skin * 4f, obstacles, out blocker);
			return blocker >= 0;
		}
	}
}
