// Stand-in for uSequencer: its namespace USPlugins, which three NPC files import and use nothing of.
namespace USPlugins
{
	/// <summary>
	/// Holds the namespace in the assembly (a namespace with no type does not exist there).
	/// </summary>
	internal static class NamespaceMarker
	{
	}
}
