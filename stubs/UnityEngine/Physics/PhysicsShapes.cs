// Part of the engine stand-in (UnityEngine): the geometry of the physics stand-in — rays and casts against a
// collider's box or sphere, ray against triangle, overlap of two colliders.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Ray, cast and overlap tests on colliders' shapes (their world bounds, or their sphere).
	/// </summary>
	internal static class PhysicsShapes
	{
		/// <summary>
		/// A ray (zero radius) or sphere cast against the collider. A cast that starts inside the shape does not
		/// hit it, as in the engine. The hit point lies on the collider, the normal faces the caster.
		/// </summary>
		internal static bool RayShape(Collider c, Vector3 origin, Vector3 direction, float maxDistance, float radius, out RaycastHit hit)
		{
			if (c.IsSphere)
			{
				return SphereCastSphere(c, origin, direction, maxDistance, radius, out hit);
			}

			return BoxCast(c, origin, direction, maxDistance, new Vector3(radius, radius, radius), out hit);
		}

		/// <summary>
		/// A box of half size <paramref name="halfExtents"/> cast along the ray against the collider's bounds
		/// (the capsule cast's shape).
		/// </summary>
		internal static bool BoxCast(Collider c, Vector3 origin, Vector3 direction, float maxDistance, Vector3 halfExtents, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			Bounds original = c.WorldBounds();
			Bounds expanded = original;
			expanded.extents += halfExtents;
			float distance;
			Vector3 normal;
			if (!RayBox(origin, direction, expanded, out distance, out normal) || distance > maxDistance)
			{
				return false;
			}

			Vector3 center = origin + direction * distance;
			Vector3 point = halfExtents == Vector3.zero ? center : original.ClosestPoint(center - Vector3.Scale(normal, halfExtents));
			hit = new RaycastHit(c, point, normal, distance);
			return true;
		}

		private static bool SphereCastSphere(Collider c, Vector3 origin, Vector3 direction, float maxDistance, float radius, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			Vector3 center;
			float r;
			c.GetSphere(out center, out r);
			float distance;
			if (!RaySphere(origin, direction, center, r + radius, out distance) || distance > maxDistance)
			{
				return false;
			}

			Vector3 at = origin + direction * distance;
			Vector3 normal = (at - center).normalized;
			hit = new RaycastHit(c, center + normal * r, normal, distance);
			return true;
		}

		/// <summary>
		/// Where a ray (unit direction) enters a box, and the face's normal. False when it misses or starts inside.
		/// </summary>
		internal static bool RayBox(Vector3 origin, Vector3 direction, Bounds box, out float distance, out Vector3 normal)
		{
			distance = 0f;
			normal = Vector3.zero;
			Vector3 min = box.min;
			Vector3 max = box.max;
			float tMin = float.NegativeInfinity;
			float tMax = float.PositiveInfinity;
			int axis = -1;
			float sign = 0f;
			for (int i = 0; i < 3; i++)
			{
				float o = origin[i];
				float d = direction[i];
				if (Math.Abs(d) < 1e-12f)
				{
					if (o < min[i] || o > max[i])
					{
						return false;
					}

					continue;
				}

				float t0 = (min[i] - o) / d;
				float t1 = (max[i] - o) / d;
				float entrySign = -1f;
				if (t0 > t1)
				{
					float swap = t0;
					t0 = t1;
					t1 = swap;
					entrySign = 1f;
				}

				if (t0 > tMin)
				{
					tMin = t0;
					axis = i;
					sign = entrySign;
				}

				if (t1 < tMax)
				{
					tMax = t1;
				}

				if (tMin > tMax)
				{
					return false;
				}
			}

			if (axis < 0 || tMin < 0f || tMax < 0f)
			{
				return false;
			}

			distance = tMin;
			normal[axis] = sign;
			return true;
		}

		/// <summary>Where a ray (unit direction) enters a sphere. False when it misses or starts inside.</summary>
		internal static bool RaySphere(Vector3 origin, Vector3 direction, Vector3 center, float radius, out float distance)
		{
			distance = 0f;
			Vector3 m = origin - center;
			float c = Vector3.Dot(m, m) - radius * radius;
			if (c < 0f)
			{
				return false;
			}

			float b = Vector3.Dot(m, direction);
			if (b > 0f)
			{
				return false;
			}

			float discriminant = b * b - c;
			if (discriminant < 0f)
			{
				return false;
			}

			distance = Mathf.Max(0f, -b - Mathf.Sqrt(discriminant));
			return true;
		}

		/// <summary>A ray against a triangle from either side: distance and the weights u, v of corners 1 and 2.</summary>
		internal static bool RayTriangle(Vector3 origin, Vector3 direction, Vector3 a, Vector3 b, Vector3 c, out float distance, out float u, out float v)
		{
			distance = 0f;
			u = 0f;
			v = 0f;
			Vector3 edge1 = b - a;
			Vector3 edge2 = c - a;
			Vector3 p = Vector3.Cross(direction, edge2);
			float determinant = Vector3.Dot(edge1, p);
			if (Math.Abs(determinant) < 1e-12f)
			{
				return false;
			}

			float inverse = 1f / determinant;
			Vector3 s = origin - a;
			u = Vector3.Dot(s, p) * inverse;
			if (u < 0f || u > 1f)
			{
				return false;
			}

			Vector3 q = Vector3.Cross(s, edge1);
			v = Vector3.Dot(direction, q) * inverse;
			if (v < 0f || u + v > 1f)
			{
				return false;
			}

			distance = Vector3.Dot(edge2, q) * inverse;
			return distance >= 0f;
		}

		/// <summary>Whether a sphere overlaps (or touches) the collider.</summary>
		internal static bool SphereOverlaps(Collider c, Vector3 center, float radius)
		{
			if (c.IsSphere)
			{
				Vector3 other;
				float r;
				c.GetSphere(out other, out r);
				return (other - center).sqrMagnitude <= (r + radius) * (r + radius);
			}

			return c.WorldBounds().SqrDistance(center) <= radius * radius;
		}

		/// <summary>Whether two colliders overlap or touch: spheres as spheres, the rest as their bounds.</summary>
		internal static bool Overlaps(Collider a, Collider b)
		{
			if (a.IsSphere)
			{
				Vector3 center;
				float radius;
				a.GetSphere(out center, out radius);
				return SphereOverlaps(b, center, radius);
			}

			if (b.IsSphere)
			{
				Vector3 center;
				float radius;
				b.GetSphere(out center, out radius);
				return SphereOverlaps(a, center, radius);
			}

			return a.WorldBounds().Intersects(b.WorldBounds());
		}
	}
}
