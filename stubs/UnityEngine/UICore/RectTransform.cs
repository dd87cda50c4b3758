// Part of the engine stand-in (UnityEngine): the transform of a UI element, a rectangle placed by
// anchors in its parent's rectangle. The anchored position is kept through the local position, so
// both read what the other set; sizes are what is set (nothing is laid out by the stand-in).
using System;

namespace UnityEngine
{
	/// <summary>
	/// Position, size, anchors and pivot of a rectangle for UI.
	/// </summary>
	public sealed class RectTransform : Transform
	{
		/// <summary>An axis of the rectangle.</summary>
		public enum Axis
		{
			Horizontal = 0,
			Vertical = 1
		}

		[SerializeField] private Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
		[SerializeField] private Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
		[SerializeField] private Vector2 m_SizeDelta = new Vector2(100f, 100f);
		[SerializeField] private Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

		private RectTransform()
		{
		}

		/// <summary>The rectangle in local space: its size, placed so that the pivot is at the origin.</summary>
		public Rect rect
		{
			get
			{
				Vector2 size = Size;
				return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
			}
		}

		public Vector2 anchorMin
		{
			get { return m_AnchorMin; }
			set { KeepingAnchoredPosition(() => m_AnchorMin = value); }
		}

		public Vector2 anchorMax
		{
			get { return m_AnchorMax; }
			set { KeepingAnchoredPosition(() => m_AnchorMax = value); }
		}

		public Vector2 pivot
		{
			get { return m_Pivot; }
			set { KeepingAnchoredPosition(() => m_Pivot = value); }
		}

		public Vector2 sizeDelta
		{
			get { return m_SizeDelta; }
			set
			{
				m_SizeDelta = value;
				hasChanged = true;
			}
		}

		/// <summary>The pivot's position relative to the anchors' reference point.</summary>
		public Vector2 anchoredPosition
		{
			get
			{
				Vector2 reference = AnchorReference;
				Vector3 local = localPosition;
				return new Vector2(local.x - reference.x, local.y - reference.y);
			}
			set
			{
				Vector2 reference = AnchorReference;
				localPosition = new Vector3(reference.x + value.x, reference.y + value.y, localPosition.z);
			}
		}

		/// <summary>Makes the rectangle <paramref name="size"/> long on the axis, keeping its anchors.</summary>
		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			int i = (int)axis;
			Vector2 delta = m_SizeDelta;
			delta[i] = size - ParentSize[i] * (m_AnchorMax[i] - m_AnchorMin[i]);
			sizeDelta = delta;
		}

		/// <summary>The corners in local space: lower left, upper left, upper right, lower right.</summary>
		public void GetLocalCorners(Vector3[] fourCornersArray)
		{
			if (fourCornersArray == null || fourCornersArray.Length < 4)
			{
				Debug.LogError("Calling GetLocalCorners with an array that is null or has less than 4 elements.");
				return;
			}

			Rect r = rect;
			fourCornersArray[0] = new Vector3(r.xMin, r.yMin, 0f);
			fourCornersArray[1] = new Vector3(r.xMin, r.yMax, 0f);
			fourCornersArray[2] = new Vector3(r.xMax, r.yMax, 0f);
			fourCornersArray[3] = new Vector3(r.xMax, r.yMin, 0f);
		}

		/// <summary>The corners in world space: lower left, upper left, upper right, lower right.</summary>
		public void GetWorldCorners(Vector3[] fourCornersArray)
		{
			if (fourCornersArray == null || fourCornersArray.Length < 4)
			{
				Debug.LogError("Calling GetWorldCorners with an array that is null or has less than 4 elements.");
				return;
			}

			GetLocalCorners(fourCornersArray);
			Matrix4x4 toWorld = localToWorldMatrix;
			for (int i = 0; i < 4; i++)
			{
				fourCornersArray[i] = toWorld.MultiplyPoint(fourCornersArray[i]);
			}
		}

		private Vector2 ParentSize
		{
			get
			{
				RectTransform parentRect = parent as RectTransform;
				return parentRect == null ? Vector2.zero : parentRect.rect.size;
			}
		}

		private Vector2 Size
		{
			get { return Vector2.Scale(ParentSize, m_AnchorMax - m_AnchorMin) + m_SizeDelta; }
		}

		/// <summary>Where in the parent's local space the anchored position is measured from.</summary>
		private Vector2 AnchorReference
		{
			get
			{
				RectTransform parentRect = parent as RectTransform;
				if (parentRect == null)
				{
					return Vector2.zero;
				}

				Rect p = parentRect.rect;
				Vector2 anchor = m_AnchorMin + Vector2.Scale(m_AnchorMax - m_AnchorMin, m_Pivot);
				return p.min + Vector2.Scale(p.size, anchor);
			}
		}

		private void KeepingAnchoredPosition(Action change)
		{
			Vector2 kept = anchoredPosition;
			change();
			anchoredPosition = kept;
		}
	}
}
