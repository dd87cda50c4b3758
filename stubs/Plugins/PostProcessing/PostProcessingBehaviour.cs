// Stand-in for the post-processing stack (v1): the camera component that applies a profile.
namespace UnityEngine.PostProcessing
{
	/// <summary>
	/// Applies its <see cref="profile"/>'s effects to its camera. Plain: it keeps the profile and
	/// draws nothing.
	/// </summary>
	public class PostProcessingBehaviour : MonoBehaviour
	{
		/// <summary>The effects to apply (an asset that several cameras can share).</summary>
		public PostProcessingProfile profile;
	}
}
