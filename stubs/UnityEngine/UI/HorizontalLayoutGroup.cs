// Part of the engine stand-in (UnityEngine.UI): a layout group that puts its children in a row.
namespace UnityEngine.UI
{
	/// <summary>
	/// Lays out its children side by side.
	/// </summary>
	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
		protected HorizontalLayoutGroup()
		{
		}

		public override void CalculateLayoutInputHorizontal()
		{
			base.CalculateLayoutInputHorizontal();
			CalcAlongAxis(0, false);
		}

		public override void CalculateLayoutInputVertical()
		{
			CalcAlongAxis(1, false);
		}

		public override void SetLayoutHorizontal()
		{
		}

		public override void SetLayoutVertical()
		{
		}
	}
}
