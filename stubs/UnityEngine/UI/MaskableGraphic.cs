// PLACEHOLDER (owner: ui)
namespace UnityEngine.UI
{
	/// <summary>
	/// Placeholder for the UI's maskable drawn element: only what the TextMesh Pro stand-in needs.
	/// </summary>
	public abstract class MaskableGraphic : Graphic
	{
	}
}
