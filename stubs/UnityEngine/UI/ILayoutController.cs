// Part of the engine stand-in (UnityEngine.UI): a component that sets sizes in a layout pass.
namespace UnityEngine.UI
{
	/// <summary>
	/// A component that sets rectangles in the horizontal, then the vertical layout pass.
	/// </summary>
	public interface ILayoutController
	{
		void SetLayoutHorizontal();

		void SetLayoutVertical();
	}
}
