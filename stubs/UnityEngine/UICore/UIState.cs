// Part of the engine stand-in (UnityEngine): forgets the UI's static state (event systems,
// selectables, layout rebuilds, the immediate-mode GUI) when the host resets the engine.
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	/// <summary>
	/// The UI's static state, as the host's reset clears it.
	/// </summary>
	internal static class UIState
	{
		internal static void Reset()
		{
			EventSystem.ForgetAll();
			Selectable.ForgetAll();
			LayoutRebuilder.ForgetAll();
			GUI.ForgetAll();
			Event.current = null;
		}
	}
}
