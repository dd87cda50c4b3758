/*
 * Controller sprite set for Xbox-style pads, also used for Xbox 360 and Steam controllers;
 * unmapped controls fall back to Default.
 */
using InControl;

public class XboxOneSpriteSet : DeviceResourceSet
{
    private const string PREFIX = "Xbox One";
	
	public XboxOneSpriteSet()
	{
		// Action1 to Action4 are A, B, X and Y. Bumpers are LB and RB, triggers LT and RT, and
		// stick clicks LS and RS, all using the active sprite variants.
		base.Add(InputControlType.Action1, new SpriteResource("Xbox One/buttonA_active"));
		base.Add(InputControlType.Action2, new SpriteResource("Xbox One/buttonB_active"));
		base.Add(InputControlType.Action3, new SpriteResource("Xbox One/buttonX_active"));
		base.Add(InputControlType.Action4, new SpriteResource("Xbox One/buttonY_active"));
		base.Add(InputControlType.LeftBumper, new SpriteResource("Xbox One/buttonLB_active"));
		base.Add(InputControlType.LeftTrigger, new SpriteResource("Xbox One/buttonLT_active"));
		base.Add(InputControlType.RightBumper, new SpriteResource("Xbox One/buttonRB_active"));
		base.Add(InputControlType.RightTrigger, new SpriteResource("Xbox One/buttonRT_active"));
		base.Add(InputControlType.LeftStickButton, new SpriteResource("Xbox One/buttonLS_active"));
		base.Add(InputControlType.RightStickButton, new SpriteResource("Xbox One/buttonRS_active"));
	}
}
