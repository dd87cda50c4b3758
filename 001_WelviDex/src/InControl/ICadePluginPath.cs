/*
 * Empty ScriptableObject type that adds no fields or behaviour.
 */
namespace InControl
{
	public class ICadePluginPath : UnityEngine.ScriptableObject
	{
	}
}
