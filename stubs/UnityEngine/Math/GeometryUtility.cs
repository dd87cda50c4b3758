// Part of the engine stand-in (UnityEngine): GeometryUtility, the engine's frustum-plane helpers.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Frustum planes from a world-to-projection matrix and the plane/box test. Partial: the overloads that take a
	/// <c>Camera</c> live with <c>Camera</c>.
	/// </summary>
	public static partial class GeometryUtility
	{
		/// <summary>
		/// The six planes of the frustum of a world-to-projection matrix, normals pointing inwards, in the engine's
		/// order: left, right, bottom, top, near, far.
		/// </summary>
		public static Plane[] CalculateFrustumPlanes(Matrix4x4 worldToProjectionMatrix)
		{
			Plane[] planes = new Plane[6];
			CalculateFrustumPlanes(worldToProjectionMatrix, planes);
			return planes;
		}

		/// <summary>Writes the six frustum planes (left, right, bottom, top, near, far) into planes.</summary>
		public static void CalculateFrustumPlanes(Matrix4x4 worldToProjectionMatrix, Plane[] planes)
		{
			if (planes == null)
			{
				throw new ArgumentNullException("planes");
			}
			if (planes.Length != 6)
			{
				throw new ArgumentException("Planes array must be of length 6.", "planes");
			}
			Vector4 row0 = worldToProjectionMatrix.GetRow(0);
			Vector4 row1 = worldToProjectionMatrix.GetRow(1);
			Vector4 row2 = worldToProjectionMatrix.GetRow(2);
			Vector4 row3 = worldToProjectionMatrix.GetRow(3);
			planes[0] = MakePlane(row3 + row0);
			planes[1] = MakePlane(row3 - row0);
			planes[2] = MakePlane(row3 + row1);
			planes[3] = MakePlane(row3 - row1);
			planes[4] = MakePlane(row3 + row2);
			planes[5] = MakePlane(row3 - row2);
		}

		/// <summary>True when the box is inside or crosses every plane (is not wholly behind any of them).</summary>
		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			Vector3 center = bounds.center;
			Vector3 extents = bounds.extents;
			for (int i = 0; i < planes.Length; i++)
			{
				Vector3 normal = planes[i].normal;
				float dist = Vector3.Dot(normal, center) + planes[i].distance;
				float radius = Math.Abs(normal.x) * extents.x + Math.Abs(normal.y) * extents.y + Math.Abs(normal.z) * extents.z;
				if (dist + radius < 0f)
				{
					return false;
				}
			}
			return true;
		}

		private static Plane MakePlane(Vector4 abcd)
		{
			Vector3 normal = new Vector3(abcd.x, abcd.y, abcd.z);
			float invMag = 1f / normal.magnitude;
			Plane plane = new Plane();
			plane.normal = normal * invMag;
			plane.distance = abcd.w * invMag;
			return plane;
		}
	}
}
