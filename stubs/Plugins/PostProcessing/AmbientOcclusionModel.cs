// Stand-in for the post-processing stack (v1): the ambient occlusion effect's settings.
using System;

namespace UnityEngine.PostProcessing
{
	/// <summary>
	/// The ambient occlusion effect of a profile.
	/// </summary>
	[Serializable]
	public class AmbientOcclusionModel : PostProcessingModel
	{
	}
}
