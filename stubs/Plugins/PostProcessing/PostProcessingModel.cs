// Stand-in for the post-processing stack (v1): the base of each effect's settings.
using System;

namespace UnityEngine.PostProcessing
{
	/// <summary>
	/// One effect of a profile: whether it is on (off until turned on).
	/// </summary>
	[Serializable]
	public abstract class PostProcessingModel
	{
		[SerializeField] private bool m_Enabled;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}
	}
}
