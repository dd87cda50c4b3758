// Part of the engine stand-in (UnityEngine.UI): the stages of a canvas update.
namespace UnityEngine.UI
{
	/// <summary>
	/// The stages of a canvas update in which an element rebuilds.
	/// </summary>
	public enum CanvasUpdate
	{
		Prelayout = 0,
		Layout = 1,
		PostLayout = 2,
		PreRender = 3,
		LatePreRender = 4,
		MaxUpdateValue = 5
	}
}
