// Part of the engine stand-in (UnityEngine): UnityEngine.Rendering.AmbientMode, where ambient light comes from.
namespace UnityEngine.Rendering
{
	/// <summary>The source of ambient light (the engine's values).</summary>
	public enum AmbientMode
	{
		Skybox = 0,
		Trilight = 1,
		Flat = 3,
		Custom = 4
	}
}
