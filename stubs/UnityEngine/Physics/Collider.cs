// Part of the engine stand-in (UnityEngine): Collider, the base of every collider. A collider is its world-space
// bounds (a sphere collider its sphere); it takes part in physics while it is enabled and its object is active.
using System;

namespace UnityEngine
{
	/// <summary>
	/// The base of every collider. Unlike a behaviour it keeps its own <see cref="enabled"/>; a collider that is
	/// disabled, inactive or destroyed is never hit and leaves its triggers without an exit message, as in the
	/// engine.
	/// </summary>
	public abstract class Collider : Component
	{
		[SerializeField] private bool m_Enabled = true;
		[SerializeField] private bool m_IsTrigger;

		/// <summary>Whether the collider takes part in physics.</summary>
		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		/// <summary>A trigger is passed through and reports OnTriggerEnter/Stay/Exit instead of blocking.</summary>
		public bool isTrigger
		{
			get { return m_IsTrigger; }
			set { m_IsTrigger = value; }
		}

		/// <summary>The world-space box around the collider; empty while the collider takes no part.</summary>
		public Bounds bounds
		{
			get { return IsLive ? WorldBounds() : new Bounds(Vector3.zero, Vector3.zero); }
		}

		/// <summary>The rigidbody the collider belongs to: on its object or the nearest parent that has one.</summary>
		public Rigidbody attachedRigidbody
		{
			get
			{
				if (destroyed || owner == null)
				{
					return null;
				}

				for (Transform t = owner.transform; t != null; t = t.parent)
				{
					Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
					if (body != null)
					{
						return body;
					}
				}

				return null;
			}
		}

		/// <summary>Casts a ray against this collider alone, ignoring every other collider.</summary>
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			return IsLive && RayTest(ray, maxDistance, out hitInfo);
		}

		// ----- The engine's side -----

		/// <summary>Enabled, with a shape, on an object that is active in a loaded scene, and not destroyed.</summary>
		internal bool IsLive
		{
			get { return !destroyed && m_Enabled && owner != null && owner.activeInHierarchy && HasShape; }
		}

		/// <summary>Whether the collider has a shape at all (a mesh collider needs a mesh).</summary>
		internal virtual bool HasShape
		{
			get { return true; }
		}

		/// <summary>Whether the collider is a sphere (tested as one rather than as its box).</summary>
		internal virtual bool IsSphere
		{
			get { return false; }
		}

		/// <summary>The sphere's world centre and radius (spheres only).</summary>
		internal virtual void GetSphere(out Vector3 center, out float radius)
		{
			Bounds b = WorldBounds();
			center = b.center;
			radius = b.extents.magnitude;
		}

		/// <summary>The world-space box, computed from the transform and the collider's own settings.</summary>
		internal abstract Bounds WorldBounds();

		/// <summary>A ray against the collider's shape; hits only from outside, within maxDistance.</summary>
		internal virtual bool RayTest(Ray ray, float maxDistance, out RaycastHit hit)
		{
			return PhysicsShapes.RayShape(this, ray.origin, ray.direction, maxDistance, 0f, out hit);
		}

		/// <summary>The world box of a local box (centre, half size) under the object's transform.</summary>
		internal Bounds LocalBoxToWorld(Vector3 localCenter, Vector3 localExtents)
		{
			Matrix4x4 m = owner.transform.localToWorldMatrix;
			Vector3 center = m.MultiplyPoint3x4(localCenter);
			Vector3 extents = Vector3.zero;
			for (int row = 0; row < 3; row++)
			{
				extents[row] = Math.Abs(m[row, 0]) * localExtents.x + Math.Abs(m[row, 1]) * localExtents.y + Math.Abs(m[row, 2]) * localExtents.z;
			}

			return new Bounds(center, extents * 2f);
		}

		internal override void OnAttached()
		{
			PhysicsWorld.Add(this);
		}

		internal override void OnDetached()
		{
			PhysicsWorld.Remove(this);
		}
	}
}
