// Part of the engine stand-in (UnityEngine): WrapMode, how the engine's curves and animations behave past their ends.
namespace UnityEngine
{
	/// <summary>How a curve or animation behaves before its first key and after its last, with the engine's values.</summary>
	public enum WrapMode
	{
		/// <summary>Stop at the end (same value as Clamp).</summary>
		Once = 1,
		/// <summary>Start again from the beginning.</summary>
		Loop = 2,
		/// <summary>Run back and forth.</summary>
		PingPong = 4,
		/// <summary>Use the owner's default.</summary>
		Default = 0,
		/// <summary>Hold the end value for ever.</summary>
		ClampForever = 8,
		/// <summary>Stop at the end (same value as Once).</summary>
		Clamp = 1
	}
}
