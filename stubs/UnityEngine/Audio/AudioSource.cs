// PLACEHOLDER (owner: audioanim)
namespace UnityEngine
{
	/// <summary>
	/// Placeholder for the engine's audio source: only what the Master Audio stand-in needs.
	/// </summary>
	public sealed class AudioSource : Behaviour
	{
		public float volume { get; set; } = 1f;
	}
}
