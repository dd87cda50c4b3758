// Part of the engine stand-in (UnityEngine.UI): an element that tells layout its sizes.
namespace UnityEngine.UI
{
	/// <summary>
	/// An element that answers layout with its minimum, preferred and flexible sizes.
	/// </summary>
	public interface ILayoutElement
	{
		float minWidth { get; }

		float preferredWidth { get; }

		float flexibleWidth { get; }

		float minHeight { get; }

		float preferredHeight { get; }

		float flexibleHeight { get; }

		int layoutPriority { get; }

		void CalculateLayoutInputHorizontal();

		void CalculateLayoutInputVertical();
	}
}
