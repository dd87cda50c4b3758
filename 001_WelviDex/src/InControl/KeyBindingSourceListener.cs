/*
 * Listen is polled repeatedly and returns null until a key combination has been pressed and
 * released. Phase 0 moves to phase 1 once a poll sees no keys held. Phase 1 records the first
 * combination pressed. Phase 2 yields the binding once those keys are all up.
 */
namespace InControl
{
	public class KeyBindingSourceListener : BindingSourceListener
	{
		KeyCombo detectFound;
		int detectPhase;


		public void Reset()
		{
			detectFound.Clear();
			detectPhase = 0;
		}


		public BindingSource Listen( BindingListenOptions listenOptions, InputDevice device )
		{
			if (!listenOptions.IncludeKeys)
			{
				return null;
			}

			// Let go of keys before we can obtain new bindings.
			if (detectFound.Count > 0 && !detectFound.IsPressed && detectPhase == 2)
			{
				var bindingSource = new KeyBindingSource( detectFound );
				Reset();
				return bindingSource;
			}

			var pressedKeyCombo = KeyCombo.Detect( listenOptions.IncludeModifiersAsFirstClassKeys );
			if (pressedKeyCombo.Count > 0)
			{
				if (detectPhase == 1)
				{
					// Only the first combination is kept; in phase 2 further presses do not change
					// it.
					detectFound = pressedKeyCombo;
					detectPhase = 2;
				}
			}
			else if (detectPhase == 0)
			{
				detectPhase = 1;
			}

			return null;
		}
	}
}
