// Part of the engine stand-in (UnityEngine): AudioClip, a sound asset. It holds no samples, only its
// name and length (the host makes clips through EngineHost.CreateAudioClip).
namespace UnityEngine
{
	/// <summary>
	/// A sound asset: its name and its length in seconds.
	/// </summary>
	public sealed class AudioClip : Object
	{
		private float m_Length;

		private AudioClip()
		{
		}

		internal AudioClip(string name, float length)
		{
			this.name = name;
			m_Length = length;
		}

		/// <summary>The length in seconds.</summary>
		public float length
		{
			get { return m_Length; }
		}
	}
}
