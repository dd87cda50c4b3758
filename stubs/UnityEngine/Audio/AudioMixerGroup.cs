// Part of the engine stand-in (UnityEngine): UnityEngine.Audio — AudioMixerGroup, a bus of a mixer that sources
// send to.
namespace UnityEngine.Audio
{
	/// <summary>
	/// A group of a mixer, named by the last part of its path in the mixer's group tree.
	/// </summary>
	public class AudioMixerGroup : Object
	{
		private string m_Path = "";

		private AudioMixerGroup()
		{
		}

		internal AudioMixerGroup(string path)
		{
			m_Path = path ?? "";
			int slash = m_Path.LastIndexOf('/');
			name = slash < 0 ? m_Path : m_Path.Substring(slash + 1);
		}

		/// <summary>The path from the mixer's master group, e.g. "Master/Music".</summary>
		internal string path
		{
			get { return m_Path; }
		}
	}
}
