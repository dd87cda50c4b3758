// Part of the engine stand-in (UnityEngine): the canvas a UI is drawn on. It keeps its settings and
// draws nothing.
namespace UnityEngine
{
	/// <summary>
	/// The root of a UI: how and in which order it is drawn.
	/// </summary>
	[RequireComponent(typeof(RectTransform))]
	public sealed class Canvas : Behaviour
	{
		[SerializeField] private RenderMode m_RenderMode = RenderMode.ScreenSpaceOverlay;
		[SerializeField] private int m_SortingOrder;
		[SerializeField] private bool m_OverrideSorting;
		[SerializeField] private string m_SortingLayerName = "Default";
		[SerializeField] private int m_SortingLayerID;
		[SerializeField] private bool m_PixelPerfect;
		[SerializeField] private float m_PlaneDistance = 100f;
		[SerializeField] private float m_ScaleFactor = 1f;
		[SerializeField] private float m_ReferencePixelsPerUnit = 100f;
		[SerializeField] private int m_TargetDisplay;

		public RenderMode renderMode
		{
			get { return m_RenderMode; }
			set { m_RenderMode = value; }
		}

		public int sortingOrder
		{
			get { return m_SortingOrder; }
			set { m_SortingOrder = value; }
		}

		public bool overrideSorting
		{
			get { return m_OverrideSorting; }
			set { m_OverrideSorting = value; }
		}

		public string sortingLayerName
		{
			get { return m_SortingLayerName; }
			set { m_SortingLayerName = value; }
		}

		public int sortingLayerID
		{
			get { return m_SortingLayerID; }
			set { m_SortingLayerID = value; }
		}

		public bool pixelPerfect
		{
			get { return m_PixelPerfect; }
			set { m_PixelPerfect = value; }
		}

		public float planeDistance
		{
			get { return m_PlaneDistance; }
			set { m_PlaneDistance = value; }
		}

		public float scaleFactor
		{
			get { return m_ScaleFactor; }
			set { m_ScaleFactor = value; }
		}

		public float referencePixelsPerUnit
		{
			get { return m_ReferencePixelsPerUnit; }
			set { m_ReferencePixelsPerUnit = value; }
		}

		public int targetDisplay
		{
			get { return m_TargetDisplay; }
			set { m_TargetDisplay = value; }
		}

		/// <summary>Whether no canvas above this one in the hierarchy is live.</summary>
		public bool isRootCanvas
		{
			get
			{
				for (Transform t = transform.parent; t != null; t = t.parent)
				{
					Canvas above = t.GetComponent<Canvas>();
					if (above != null && above.isActiveAndEnabled)
					{
						return false;
					}
				}

				return true;
			}
		}

		/// <summary>The topmost live canvas at or above this one.</summary>
		public Canvas rootCanvas
		{
			get
			{
				Canvas root = this;
				for (Transform t = transform.parent; t != null; t = t.parent)
				{
					Canvas above = t.GetComponent<Canvas>();
					if (above != null && above.isActiveAndEnabled)
					{
						root = above;
					}
				}

				return root;
			}
		}

		public static void ForceUpdateCanvases()
		{
		}
	}
}
