// Stand-in for the post-processing stack (v1): the anti-aliasing effect's settings.
using System;

namespace UnityEngine.PostProcessing
{
	/// <summary>
	/// The anti-aliasing effect of a profile.
	/// </summary>
	[Serializable]
	public class AntialiasingModel : PostProcessingModel
	{
	}
}
