// Stand-in for the post-processing stack (v1): the depth of field effect's settings.
using System;

namespace UnityEngine.PostProcessing
{
	/// <summary>
	/// The depth of field effect of a profile.
	/// </summary>
	[Serializable]
	public class DepthOfFieldModel : PostProcessingModel
	{
	}
}
