// Part of the engine stand-in (UnityEngine): CollisionFlags, where CharacterController.Move was stopped.
namespace UnityEngine
{
	/// <summary>
	/// The sides on which the last <see cref="CharacterController.Move"/> touched something, with the engine's
	/// values.
	/// </summary>
	public enum CollisionFlags
	{
		None = 0,
		Sides = 1,
		Above = 2,
		Below = 4
	}
}
