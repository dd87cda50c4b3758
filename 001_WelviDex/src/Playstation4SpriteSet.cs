/*
 * Controller sprite set for PlayStation 4 pads, covering face buttons, shoulders, triggers and
 * stick clicks; other controls fall back to Default.
 */
using InControl;

public class Playstation4SpriteSet : DeviceResourceSet
{
    private const string PREFIX = "PS4";
	
	public Playstation4SpriteSet()
	{
		// Action1 to Action4 are cross, circle, square and triangle; bumpers are L1 and R1, and
		// triggers are L2 and R2.
		base.Add(InputControlType.Action1, new SpriteResource("PS4/buttonCross"));
		base.Add(InputControlType.Action2, new SpriteResource("PS4/buttonCircle"));
		base.Add(InputControlType.Action3, new SpriteResource("PS4/buttonSquare"));
		base.Add(InputControlType.Action4, new SpriteResource("PS4/buttonTriangle"));
		base.Add(InputControlType.LeftBumper, new SpriteResource("PS4/buttonL1"));
		base.Add(InputControlType.LeftTrigger, new SpriteResource("PS4/buttonL2"));
		base.Add(InputControlType.RightBumper, new SpriteResource("PS4/buttonR1"));
		base.Add(InputControlType.RightTrigger, new SpriteResource("PS4/buttonR2"));
		base.Add(InputControlType.LeftStickButton, new SpriteResource("PS4/buttonL"));
		base.Add(InputControlType.RightStickButton, new SpriteResource("PS4/buttonR"));
	}
}
