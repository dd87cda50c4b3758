// Part of the engine stand-in (UnityEngine.UI): a layout controller that sizes its own object.
namespace UnityEngine.UI
{
	/// <summary>
	/// A layout controller that sets its own object's rectangle.
	/// </summary>
	public interface ILayoutSelfController : ILayoutController
	{
	}
}
