// PLACEHOLDER (owner: ui)
namespace UnityEngine.UI
{
	/// <summary>
	/// Placeholder for the UI's base of every drawn element: only what the TextMesh Pro stand-in needs.
	/// </summary>
	public abstract class Graphic : MonoBehaviour
	{
		public virtual Color color { get; set; } = Color.white;
	}
}
