// Part of the engine stand-in (UnityEngine.UI): a graphic that masks can clip; the stand-in clips
// nothing.
namespace UnityEngine.UI
{
	/// <summary>
	/// A graphic that masks may clip.
	/// </summary>
	public abstract class MaskableGraphic : Graphic
	{
		protected MaskableGraphic()
		{
		}
	}
}
