// Part of the engine stand-in (UnityEngine): AnimationState, one clip of a legacy Animation with its
// playback speed and time.
namespace UnityEngine
{
	/// <summary>
	/// A clip on a legacy <see cref="Animation"/>: whether it plays, its speed and its time.
	/// </summary>
	public sealed class AnimationState
	{
		private readonly AnimationClip clipValue;
		private readonly string nameValue;
		private float timeValue;

		internal AnimationState(AnimationClip clip, string name)
		{
			clipValue = clip;
			nameValue = name;
			speed = 1f;
		}

		public AnimationClip clip
		{
			get { return clipValue; }
		}

		public string name
		{
			get { return nameValue; }
		}

		/// <summary>The clip's length in seconds.</summary>
		public float length
		{
			get { return clipValue == null ? 0f : clipValue.length; }
		}

		/// <summary>Playback speed; negative plays backwards.</summary>
		public float speed { get; set; }

		/// <summary>The time in seconds.</summary>
		public float time
		{
			get { return timeValue; }
			set { timeValue = value; }
		}

		/// <summary>The time as a fraction of the length.</summary>
		public float normalizedTime
		{
			get { return length > 0f ? timeValue / length : 0f; }
			set { timeValue = value * length; }
		}

		/// <summary>Whether the state is playing.</summary>
		public bool enabled { get; set; }
	}
}
