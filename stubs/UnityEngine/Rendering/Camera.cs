// PLACEHOLDER (owner: render)
namespace UnityEngine
{
	/// <summary>
	/// Placeholder: a camera (uSequencer's observer keyframes name one).
	/// </summary>
	public class Camera : Behaviour
	{
	}
}
