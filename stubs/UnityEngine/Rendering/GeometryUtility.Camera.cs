// Part of the engine stand-in (UnityEngine): GeometryUtility's overloads that take a camera.
namespace UnityEngine
{
	/// <summary>
	/// The camera overloads of the frustum-plane helpers (the rest of the class is in Math/GeometryUtility.cs).
	/// </summary>
	public static partial class GeometryUtility
	{
		/// <summary>The six frustum planes of the camera (left, right, bottom, top, near, far), normals inwards.</summary>
		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			return CalculateFrustumPlanes(camera.projectionMatrix * camera.worldToCameraMatrix);
		}
	}
}
