// PLACEHOLDER (owner: render)
namespace UnityEngine
{
	/// <summary>
	/// Placeholder: a material (Behavior Designer's SharedMaterial holds one).
	/// </summary>
	public class Material : Object
	{
	}
}
