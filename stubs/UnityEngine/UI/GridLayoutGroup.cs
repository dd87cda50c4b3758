// Part of the engine stand-in (UnityEngine.UI): a layout group of equal cells. It keeps its cell
// size, spacing and constraint and answers its size from the number of children; it does not place
// them.

namespace UnityEngine.UI
{
	/// <summary>
	/// Lays out its children in a grid of equal cells.
	/// </summary>
	public class GridLayoutGroup : LayoutGroup
	{
		/// <summary>What fixes the number of columns or rows.</summary>
		public enum Constraint
		{
			Flexible = 0,
			FixedColumnCount = 1,
			FixedRowCount = 2
		}

		[SerializeField] protected Vector2 m_CellSize = new Vector2(100f, 100f);
		[SerializeField] protected Vector2 m_Spacing = Vector2.zero;
		[SerializeField] protected Constraint m_Constraint = Constraint.Flexible;
		[SerializeField] protected int m_ConstraintCount = 2;

		protected GridLayoutGroup()
		{
		}

		public Vector2 cellSize
		{
			get { return m_CellSize; }
			set { SetProperty(ref m_CellSize, value); }
		}

		public Vector2 spacing
		{
			get { return m_Spacing; }
			set { SetProperty(ref m_Spacing, value); }
		}

		/// <summary>The width of the columns: as many as fixed, else one at least and a square's worth preferred.</summary>
		public override void CalculateLayoutInputHorizontal()
		{
			base.CalculateLayoutInputHorizontal();
			int count = rectChildren.Count;
			int minColumns;
			int preferredColumns;
			if (m_Constraint == Constraint.FixedColumnCount)
			{
				minColumns = m_ConstraintCount;
				preferredColumns = m_ConstraintCount;
			}
			else if (m_Constraint == Constraint.FixedRowCount)
			{
				minColumns = Mathf.CeilToInt(count / (float)m_ConstraintCount - 0.001f);
				preferredColumns = minColumns;
			}
			else
			{
				minColumns = 1;
				preferredColumns = Mathf.CeilToInt(Mathf.Sqrt(count));
			}

			SetLayoutInputForAxis(
				padding.horizontal + (m_CellSize.x + m_Spacing.x) * minColumns - m_Spacing.x,
				padding.horizontal + (m_CellSize.x + m_Spacing.x) * preferredColumns - m_Spacing.x,
				-1f,
				0);
		}

		/// <summary>The height of the rows the children need at the group's width.</summary>
		public override void CalculateLayoutInputVertical()
		{
			int count = rectChildren.Count;
			int rows;
			if (m_Constraint == Constraint.FixedColumnCount)
			{
				rows = Mathf.CeilToInt(count / (float)m_ConstraintCount - 0.001f);
			}
			else if (m_Constraint == Constraint.FixedRowCount)
			{
				rows = m_ConstraintCount;
			}
			else
			{
				float width = rectTransform.rect.size.x;
				int columns = Mathf.Max(1, Mathf.FloorToInt((width - padding.horizontal + m_Spacing.x + 0.001f) / (m_CellSize.x + m_Spacing.x)));
				rows = Mathf.CeilToInt(count / (float)columns);
			}

			float height = padding.vertical + (m_CellSize.y + m_Spacing.y) * rows - m_Spacing.y;
			SetLayoutInputForAxis(height, height, -1f, 1);
		}

		public override void SetLayoutHorizontal()
		{
		}

		public override void SetLayoutVertical()
		{
		}
	}
}
