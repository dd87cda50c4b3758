// Part of the engine stand-in (UnityEngine.UI): the base of layout groups. It keeps its padding and
// alignment, collects its children for the layout input and answers the sizes its kind worked out;
// it does not place the children (the stand-in lays nothing out).
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// Base of the components that lay out the children of their object.
	/// </summary>
	[ExecuteInEditMode]
	[RequireComponent(typeof(RectTransform))]
	public abstract class LayoutGroup : UIBehaviour, ILayoutElement, ILayoutGroup
	{
		[SerializeField] protected RectOffset m_Padding = new RectOffset();

		protected DrivenRectTransformTracker m_Tracker;

		[NonSerialized] private RectTransform m_Rect;
		[NonSerialized] private List<RectTransform> m_RectChildren = new List<RectTransform>();
		[NonSerialized] private Vector2 m_TotalMinSize = Vector2.zero;
		[NonSerialized] private Vector2 m_TotalPreferredSize = Vector2.zero;
		[NonSerialized] private Vector2 m_TotalFlexibleSize = Vector2.zero;

		protected LayoutGroup()
		{
		}

		public RectOffset padding
		{
			get { return m_Padding; }
			set { SetProperty(ref m_Padding, value); }
		}

		protected RectTransform rectTransform
		{
			get
			{
				if (m_Rect == null)
				{
					m_Rect = GetComponent<RectTransform>();
				}

				return m_Rect;
			}
		}

		/// <summary>The active child rectangles, as collected by the horizontal layout input.</summary>
		protected List<RectTransform> rectChildren
		{
			get { return m_RectChildren; }
		}

		/// <summary>Collects the active children with a rectangle.</summary>
		public virtual void CalculateLayoutInputHorizontal()
		{
			m_RectChildren.Clear();
			RectTransform rect = rectTransform;
			for (int i = 0; i < rect.childCount; i++)
			{
				RectTransform child = rect.GetChild(i) as RectTransform;
				if (child != null && child.gameObject.activeInHierarchy)
				{
					m_RectChildren.Add(child);
				}
			}

			m_Tracker.Clear();
		}

		public abstract void CalculateLayoutInputVertical();

		public virtual float minWidth
		{
			get { return GetTotalMinSize(0); }
		}

		public virtual float preferredWidth
		{
			get { return GetTotalPreferredSize(0); }
		}

		public virtual float flexibleWidth
		{
			get { return GetTotalFlexibleSize(0); }
		}

		public virtual float minHeight
		{
			get { return GetTotalMinSize(1); }
		}

		public virtual float preferredHeight
		{
			get { return GetTotalPreferredSize(1); }
		}

		public virtual float flexibleHeight
		{
			get { return GetTotalFlexibleSize(1); }
		}

		public virtual int layoutPriority
		{
			get { return 0; }
		}

		public abstract void SetLayoutHorizontal();

		public abstract void SetLayoutVertical();

		protected override void OnEnable()
		{
			base.OnEnable();
			SetDirty();
		}

		protected override void OnDisable()
		{
			m_Tracker.Clear();
			LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
			base.OnDisable();
		}

		protected override void OnDidApplyAnimationProperties()
		{
			SetDirty();
		}

		protected override void OnRectTransformDimensionsChange()
		{
			base.OnRectTransformDimensionsChange();
			SetDirty();
		}

		protected float GetTotalMinSize(int axis)
		{
			return m_TotalMinSize[axis];
		}

		protected float GetTotalPreferredSize(int axis)
		{
			return m_TotalPreferredSize[axis];
		}

		protected float GetTotalFlexibleSize(int axis)
		{
			return m_TotalFlexibleSize[axis];
		}

		/// <summary>Keeps the sizes the group worked out for an axis.</summary>
		protected void SetLayoutInputForAxis(float totalMin, float totalPreferred, float totalFlexible, int axis)
		{
			m_TotalMinSize[axis] = totalMin;
			m_TotalPreferredSize[axis] = totalPreferred;
			m_TotalFlexibleSize[axis] = totalFlexible;
		}

		protected void SetProperty<T>(ref T currentValue, T newValue)
		{
			if ((currentValue == null && newValue == null) || (currentValue != null && currentValue.Equals(newValue)))
			{
				return;
			}

			currentValue = newValue;
			SetDirty();
		}

		/// <summary>Asks for a layout pass over this group.</summary>
		protected void SetDirty()
		{
			if (!IsActive())
			{
				return;
			}

			LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
		}
	}
}
