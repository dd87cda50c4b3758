// Part of the engine stand-in (UnityEngine): how a canvas is drawn.
namespace UnityEngine
{
	/// <summary>
	/// How a canvas is drawn: over the screen, in front of a camera, or in the world.
	/// </summary>
	public enum RenderMode
	{
		ScreenSpaceOverlay = 0,
		ScreenSpaceCamera = 1,
		WorldSpace = 2
	}
}
