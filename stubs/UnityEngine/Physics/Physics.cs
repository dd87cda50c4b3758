// Part of the engine stand-in (UnityEngine): Physics, the scene queries — raycasts, line, sphere and capsule
// casts and sphere overlaps against the colliders' bounds (spheres as spheres).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Scene queries. A collider is considered when its object's layer is in the mask and, for a trigger, when
	/// the query hits triggers. A query that starts inside a collider does not hit it. Hits come nearest first.
	/// </summary>
	public static class Physics
	{
		/// <summary>Every layer but Ignore Raycast (layer 2).</summary>
		public const int DefaultRaycastLayers = ~(1 << 2);

		private const int AllLayers = ~0;

		// ----- Raycasts -----

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			RaycastHit hit;
			return PhysicsWorld.CastFirst(origin, direction, maxDistance, Vector3.zero, layerMask, queryTriggerInteraction, out hit);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			return PhysicsWorld.CastFirst(origin, direction, maxDistance, Vector3.zero, layerMask, queryTriggerInteraction, out hitInfo);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
		}

		/// <summary>Fills <paramref name="results"/> with the ray's hits (as many as fit); answers how many.</summary>
		public static int RaycastNonAlloc(Vector3 origin, Vector3 direction, RaycastHit[] results, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			List<RaycastHit> hits = PhysicsWorld.CastAll(origin, direction, maxDistance, Vector3.zero, layerMask, queryTriggerInteraction);
			int count = Math.Min(hits.Count, results.Length);
			for (int i = 0; i < count; i++)
			{
				results[i] = hits[i];
			}

			return count;
		}

		// ----- Line, sphere and capsule casts -----

		/// <summary>A raycast from start that ends at end.</summary>
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			Vector3 direction = end - start;
			return PhysicsWorld.CastFirst(start, direction, direction.magnitude, Vector3.zero, layerMask, queryTriggerInteraction, out hitInfo);
		}

		/// <summary>A sphere swept along the ray: a ray against the colliders grown by the radius.</summary>
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			float r = Mathf.Abs(radius);
			return PhysicsWorld.CastFirst(ray.origin, ray.direction, maxDistance, new Vector3(r, r, r), layerMask, queryTriggerInteraction, out hitInfo);
		}

		/// <summary>
		/// A capsule (the spheres at point1 and point2 and what lies between) swept along the direction: a ray
		/// from its centre against the colliders grown by the capsule's box.
		/// </summary>
		public static bool CapsuleCast(Vector3 point1, Vector3 point2, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			float r = Mathf.Abs(radius);
			Vector3 half = point2 - point1;
			Vector3 halfExtents = new Vector3(Mathf.Abs(half.x), Mathf.Abs(half.y), Mathf.Abs(half.z)) * 0.5f + new Vector3(r, r, r);
			return PhysicsWorld.CastFirst((point1 + point2) * 0.5f, direction, maxDistance, halfExtents, layerMask, queryTriggerInteraction, out hitInfo);
		}

		// ----- Overlaps -----

		/// <summary>The colliders that overlap or touch the sphere.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in PhysicsWorld.Live())
			{
				if (PhysicsWorld.Accepts(c, layerMask, queryTriggerInteraction) && PhysicsShapes.SphereOverlaps(c, position, radius))
				{
					found.Add(c);
				}
			}

			return found.ToArray();
		}
	}
}
