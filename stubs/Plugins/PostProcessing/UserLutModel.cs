// Stand-in for the post-processing stack (v1): the user lookup table (colour grading by a texture) effect's settings.
using System;

namespace UnityEngine.PostProcessing
{
	/// <summary>
	/// The user lookup table (colour grading by a texture) effect of a profile.
	/// </summary>
	[Serializable]
	public class UserLutModel : PostProcessingModel
	{
	}
}
