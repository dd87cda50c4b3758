// Part of the engine stand-in (UnityEngine): UnityEngine.Profiling — the namespace, which the game imports but takes
// nothing from.
namespace UnityEngine.Profiling
{
	/// <summary>
	/// Makes the namespace exist; internal, so nothing here can clash with a name a game file uses.
	/// </summary>
	internal static class ProfilingNamespace
	{
	}
}
