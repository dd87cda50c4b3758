// Part of the engine stand-in (UnityEngine.UI): a layout controller that places its children.
namespace UnityEngine.UI
{
	/// <summary>
	/// A layout controller that places the children of its object.
	/// </summary>
	public interface ILayoutGroup : ILayoutController
	{
	}
}
