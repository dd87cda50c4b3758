// Part of the engine stand-in (UnityEngine): AnimationClip, an animation asset. It holds no curves,
// only its name, length and wrap mode.
namespace UnityEngine
{
	/// <summary>
	/// An animation asset: its name and its length in seconds.
	/// </summary>
	public sealed class AnimationClip : Object
	{
		private float m_Length;
		private WrapMode m_WrapMode;

		private AnimationClip()
		{
		}

		internal AnimationClip(string name, float length, WrapMode wrapMode)
		{
			this.name = name;
			m_Length = length;
			m_WrapMode = wrapMode;
		}

		/// <summary>The length in seconds.</summary>
		public float length
		{
			get { return m_Length; }
		}

		/// <summary>How a legacy animation plays past the clip's end (Default and Once stop).</summary>
		internal WrapMode wrapModeValue
		{
			get { return m_WrapMode; }
		}
	}
}
