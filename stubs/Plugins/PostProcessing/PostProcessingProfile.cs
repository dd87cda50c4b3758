// Stand-in for the post-processing stack (v1): the profile asset holding each effect's model.
namespace UnityEngine.PostProcessing
{
	/// <summary>
	/// The effects of the stack and whether each is on. Plain: it keeps what is set.
	/// </summary>
	public class PostProcessingProfile : ScriptableObject
	{
		public AmbientOcclusionModel ambientOcclusion = new AmbientOcclusionModel();

		public AntialiasingModel antialiasing = new AntialiasingModel();

		public BloomModel bloom = new BloomModel();

		public DepthOfFieldModel depthOfField = new DepthOfFieldModel();

		public UserLutModel userLut = new UserLutModel();
	}
}
