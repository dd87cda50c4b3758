// Stand-in for the post-processing stack (v1): the bloom effect's settings.
using System;

namespace UnityEngine.PostProcessing
{
	/// <summary>
	/// The bloom effect of a profile.
	/// </summary>
	[Serializable]
	public class BloomModel : PostProcessingModel
	{
	}
}
