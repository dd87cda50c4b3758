// Stand-in for UnityThreading: the hidden script that runs the main dispatcher's tasks each frame.
// Compiled into Game, beside UnityThreadHelper.
using UnityEngine;
using UnityThreading;

/// <summary>
/// Runs the tasks dispatched to the main thread, each frame.
/// </summary>
internal sealed class UnityThreadHelperPump : MonoBehaviour
{
	private void Update()
	{
		Dispatcher main = Dispatcher.MainNoThrow;
		if (main != null)
		{
			main.ProcessTasks();
		}
	}

	private void OnDestroy()
	{
		UnityThreadHelper.Shutdown(this);
	}
}
