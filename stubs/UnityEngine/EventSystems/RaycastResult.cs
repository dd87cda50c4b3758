// Part of the engine stand-in (UnityEngine.EventSystems): one hit of a UI raycast.
namespace UnityEngine.EventSystems
{
	/// <summary>
	/// One hit of a UI raycast. The stand-in has no raycasters, so hits are only what a caller makes.
	/// </summary>
	public struct RaycastResult
	{
		private GameObject m_GameObject;

		public BaseInputModule module;
		public float distance;
		public float index;
		public int depth;
		public int sortingLayer;
		public int sortingOrder;
		public Vector3 worldPosition;
		public Vector3 worldNormal;
		public Vector2 screenPosition;

		public GameObject gameObject
		{
			get { return m_GameObject; }
			set { m_GameObject = value; }
		}

		public bool isValid
		{
			get { return m_GameObject != null; }
		}

		public void Clear()
		{
			m_GameObject = null;
			module = null;
			distance = 0f;
			index = 0f;
			depth = 0;
			sortingLayer = 0;
			sortingOrder = 0;
			worldNormal = Vector3.up;
			worldPosition = Vector3.zero;
			screenPosition = Vector2.zero;
		}

		public override string ToString()
		{
			return isValid ? "Name: " + m_GameObject + "\ndistance: " + distance : "";
		}
	}
}
