// Stand-in for InControl: the hidden component that runs the input manager's update each frame.
using UnityEngine;

namespace InControl
{
	/// <summary>
	/// Runs <see cref="InputManager"/>'s update each frame (readers run it earlier in the frame if
	/// they come first).
	/// </summary>
	internal sealed class InputManagerUpdater : MonoBehaviour
	{
		private void Update()
		{
			InputManager.FrameUpdate();
		}
	}
}
