// Part of the engine stand-in (UnityEngine.UI): the base of the row and column layout groups. It
// answers its size as its children's sizes along its axis plus spacing and padding (the largest
// child across it); it does not place the children.
namespace UnityEngine.UI
{
	/// <summary>
	/// Base of the layout groups that put their children in a row or a column.
	/// </summary>
	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		[SerializeField] protected float m_Spacing;
		[SerializeField] protected bool m_ChildControlWidth = true;
		[SerializeField] protected bool m_ChildControlHeight = true;

		protected HorizontalOrVerticalLayoutGroup()
		{
		}

		public float spacing
		{
			get { return m_Spacing; }
			set { SetProperty(ref m_Spacing, value); }
		}

		/// <summary>Works out the group's sizes on an axis from its children's.</summary>
		protected void CalcAlongAxis(int axis, bool isVertical)
		{
			float combinedPadding = axis == 0 ? padding.horizontal : padding.vertical;
			bool alongOtherAxis = isVertical ^ (axis == 1);
			bool controlSize = axis == 0 ? m_ChildControlWidth : m_ChildControlHeight;
			float totalMin = combinedPadding;
			float totalPreferred = combinedPadding;
			float totalFlexible = 0f;
			for (int i = 0; i < rectChildren.Count; i++)
			{
				RectTransform child = rectChildren[i];
				float min;
				float preferred;
				float flexible;
				if (controlSize)
				{
					min = LayoutUtility.GetMinSize(child, axis);
					preferred = LayoutUtility.GetPreferredSize(child, axis);
					flexible = LayoutUtility.GetFlexibleSize(child, axis);
				}
				else
				{
					min = child.sizeDelta[axis];
					preferred = min;
					flexible = 0f;
				}

				if (alongOtherAxis)
				{
					totalMin = Mathf.Max(min + combinedPadding, totalMin);
					totalPreferred = Mathf.Max(preferred + combinedPadding, totalPreferred);
					totalFlexible = Mathf.Max(flexible, totalFlexible);
				}
				else
				{
					totalMin += min + (i > 0 ? m_Spacing : 0f);
					totalPreferred += preferred + (i > 0 ? m_Spacing : 0f);
					totalFlexible += flexible;
				}
			}

			totalPreferred = Mathf.Max(totalMin, totalPreferred);
			SetLayoutInputForAxis(totalMin, totalPreferred, totalFlexible, axis);
		}
	}
}
