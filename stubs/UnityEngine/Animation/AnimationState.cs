// Part of the engine stand-in (UnityEngine): AnimationState, one clip of a legacy Animation with its
// playback speed and time (kept as set).
namespace UnityEngine
{
	/// <summary>
	/// A clip on a legacy <see cref="Animation"/>: its name, speed and time.
	/// </summary>
	public sealed class AnimationState
	{
		private readonly string nameValue;

		internal AnimationState(string name)
		{
			nameValue = name;
			speed = 1f;
		}

		public string name
		{
			get { return nameValue; }
		}

		/// <summary>Playback speed; negative plays backwards.</summary>
		public float speed { get; set; }

		/// <summary>The time as a fraction of the clip's length.</summary>
		public float normalizedTime { get; set; }
	}
}
