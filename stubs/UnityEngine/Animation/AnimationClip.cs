// Part of the engine stand-in (UnityEngine): AnimationClip, an animation asset. It holds no curves,
// only its name.
namespace UnityEngine
{
	/// <summary>
	/// An animation asset: its name.
	/// </summary>
	public sealed class AnimationClip : Object
	{
		private AnimationClip()
		{
		}
	}
}
