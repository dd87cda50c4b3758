// Part of the engine stand-in (UnityEngine): AnimatorStateInfo, what an animator reports about the
// state a layer is in (a copy, taken when asked for).
namespace UnityEngine
{
	/// <summary>
	/// A snapshot of an animator layer's state: which state it is (by name) and how far it has played.
	/// </summary>
	public struct AnimatorStateInfo
	{
		private int m_FullPath;
		private int m_Name;
		private float m_NormalizedTime;

		internal AnimatorStateInfo(int fullPathHash, int shortNameHash, float normalizedTime)
		{
			m_FullPath = fullPathHash;
			m_Name = shortNameHash;
			m_NormalizedTime = normalizedTime;
		}

		/// <summary>Plays done: the integer part counts the loops, the fraction the progress in the current one.</summary>
		public float normalizedTime
		{
			get { return m_NormalizedTime; }
		}

		/// <summary>Whether <paramref name="name"/> ("State" or "Layer.State") names this state.</summary>
		public bool IsName(string name)
		{
			int hash = Animator.StringToHash(name);
			return hash == m_FullPath || hash == m_Name;
		}
	}
}
