// Part of the engine stand-in (UnityEngine.UI): an element that rebuilds with its canvas.
namespace UnityEngine.UI
{
	/// <summary>
	/// An element that rebuilds in the stages of a canvas update.
	/// </summary>
	public interface ICanvasElement
	{
		Transform transform { get; }

		void Rebuild(CanvasUpdate executing);

		void LayoutComplete();

		void GraphicUpdateComplete();

		bool IsDestroyed();
	}
}
