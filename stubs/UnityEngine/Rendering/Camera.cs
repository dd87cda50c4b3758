// Part of the engine stand-in (UnityEngine): Camera — its settings, and the real maths of its view and
// projection (matrices, screen to viewport, rays); it draws nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>What a camera renders into a depth texture besides its image.</summary>
	[Flags]
	public enum DepthTextureMode
	{
		None = 0,
		Depth = 1,
		DepthNormals = 2,
		MotionVectors = 4
	}

	/// <summary>What a camera clears its target with before it draws.</summary>
	public enum CameraClearFlags
	{
		Skybox = 1,
		Color = 2,
		SolidColor = 2,
		Depth = 3,
		Nothing = 4
	}

	/// <summary>
	/// A camera: a view of the world from its transform through its projection. Camera space looks down
	/// its negative z axis (the engine's convention); viewport space runs 0..1 over the camera's rect,
	/// screen space in pixels over its pixel rect, and a point's z is its distance along the view.
	/// </summary>
	public class Camera : Behaviour
	{
		/// <summary>The live (enabled and active) cameras, in the order they became live.</summary>
		private static readonly List<Camera> live = new List<Camera>();

		[SerializeField] private float m_FieldOfView = 60f;
		[SerializeField] private float m_NearClipPlane = 0.3f;
		[SerializeField] private float m_FarClipPlane = 1000f;
		[SerializeField] private DepthTextureMode m_DepthTextureMode;
		[SerializeField] private CameraClearFlags m_ClearFlags = CameraClearFlags.Skybox;
		[SerializeField] private int m_CullingMask = -1;
		[SerializeField] private bool m_OcclusionCulling = true;
		[SerializeField] private Rect m_NormalizedViewPortRect = new Rect(0f, 0f, 1f, 1f);
		[SerializeField] private bool m_AspectSet;
		[SerializeField] private float m_Aspect;
		[SerializeField] private bool m_ProjectionSet;
		[SerializeField] private Matrix4x4 m_Projection;
		[SerializeField] private bool m_WorldToCameraSet;
		[SerializeField] private Matrix4x4 m_WorldToCamera;

		/// <summary>The first enabled camera tagged "MainCamera", or null.</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in live)
				{
					if (!c.destroyed && c.gameObject != null && c.gameObject.CompareTag("MainCamera"))
					{
						return c;
					}
				}

				return null;
			}
		}

		internal static void Reset()
		{
			live.Clear();
		}

		internal override void OnEngineEnable()
		{
			if (!live.Contains(this))
			{
				live.Add(this);
			}
		}

		internal override void OnEngineDisable()
		{
			live.Remove(this);
		}

		// ----- Settings -----

		/// <summary>The vertical field of view in degrees.</summary>
		public float fieldOfView
		{
			get { return m_FieldOfView; }
			set { m_FieldOfView = value; }
		}

		public float nearClipPlane
		{
			get { return m_NearClipPlane; }
			set { m_NearClipPlane = value; }
		}

		public float farClipPlane
		{
			get { return m_FarClipPlane; }
			set { m_FarClipPlane = value; }
		}

		/// <summary>Width over height: the pixel rect's unless set.</summary>
		public float aspect
		{
			get
			{
				if (m_AspectSet)
				{
					return m_Aspect;
				}

				Rect r = pixelRect;
				return r.height > 0f ? r.width / r.height : 1f;
			}
			set
			{
				m_Aspect = value;
				m_AspectSet = true;
			}
		}

		public DepthTextureMode depthTextureMode
		{
			get { return m_DepthTextureMode; }
			set { m_DepthTextureMode = value; }
		}

		public CameraClearFlags clearFlags
		{
			get { return m_ClearFlags; }
			set { m_ClearFlags = value; }
		}

		public int cullingMask
		{
			get { return m_CullingMask; }
			set { m_CullingMask = value; }
		}

		public bool useOcclusionCulling
		{
			get { return m_OcclusionCulling; }
			set { m_OcclusionCulling = value; }
		}

		/// <summary>Where on its target the camera draws, in pixels.</summary>
		public Rect pixelRect
		{
			get
			{
				float w = Screen.width;
				float h = Screen.height;
				Rect r = m_NormalizedViewPortRect;
				float xMin = Mathf.Clamp01(r.xMin) * w;
				float xMax = Mathf.Clamp01(r.xMax) * w;
				float yMin = Mathf.Clamp01(r.yMin) * h;
				float yMax = Mathf.Clamp01(r.yMax) * h;
				return new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
			}
			set
			{
				float w = Screen.width;
				float h = Screen.height;
				m_NormalizedViewPortRect = new Rect(value.x / w, value.y / h, value.width / w, value.height / h);
			}
		}

		// ----- Matrices -----

		/// <summary>The projection: from the settings unless set.</summary>
		public Matrix4x4 projectionMatrix
		{
			get
			{
				if (m_ProjectionSet)
				{
					return m_Projection;
				}

				return Matrix4x4.Perspective(m_FieldOfView, aspect, m_NearClipPlane, m_FarClipPlane);
			}
			set
			{
				m_Projection = value;
				m_ProjectionSet = true;
			}
		}

		/// <summary>From world space to camera space (which looks down -z): from the transform unless set.</summary>
		public Matrix4x4 worldToCameraMatrix
		{
			get
			{
				if (m_WorldToCameraSet)
				{
					return m_WorldToCamera;
				}

				Transform t = transform;
				Matrix4x4 cameraToWorld = Matrix4x4.TRS(t.position, t.rotation, Vector3.one);
				return Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * cameraToWorld.inverse;
			}
			set
			{
				m_WorldToCamera = value;
				m_WorldToCameraSet = true;
			}
		}

		/// <summary>From camera space to world space.</summary>
		public Matrix4x4 cameraToWorldMatrix
		{
			get { return worldToCameraMatrix.inverse; }
		}

		// ----- Conversions -----

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect r = pixelRect;
			float x = r.width != 0f ? (position.x - r.x) / r.width : 0f;
			float y = r.height != 0f ? (position.y - r.y) / r.height : 0f;
			return new Vector3(x, y, position.z);
		}

		/// <summary>The ray from the near plane through viewport x, y.</summary>
		public Ray ViewportPointToRay(Vector3 position)
		{
			Vector3 near;
			Vector3 far;
			ViewSegment(position.x, position.y, out near, out far);
			Matrix4x4 toWorld = cameraToWorldMatrix;
			Vector3 origin = toWorld.MultiplyPoint(near);
			Vector3 end = toWorld.MultiplyPoint(far);
			return new Ray(origin, end - origin);
		}

		/// <summary>The ray from the near plane through screen x, y (pixels).</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			return ViewportPointToRay(ScreenToViewportPoint(position));
		}

		/// <summary>The camera-space points on the near and far planes under viewport x, y.</summary>
		private void ViewSegment(float viewportX, float viewportY, out Vector3 near, out Vector3 far)
		{
			Matrix4x4 inverse = projectionMatrix.inverse;
			float x = viewportX * 2f - 1f;
			float y = viewportY * 2f - 1f;
			near = Unproject(inverse, new Vector4(x, y, -1f, 1f));
			far = Unproject(inverse, new Vector4(x, y, 1f, 1f));
		}

		private static Vector3 Unproject(Matrix4x4 inverseProjection, Vector4 clip)
		{
			Vector4 v = inverseProjection * clip;
			float w = Mathf.Abs(v.w) < 1e-20f ? 1f : v.w;
			return new Vector3(v.x / w, v.y / w, v.z / w);
		}

		// ----- Drawing -----
	}
}
