using InControl;

/// <summary>
/// Actions are created without default bindings; CLog's SetupBindings binds Toggle to the console's
/// key and control, the others do nothing until bound elsewhere.
/// </summary>
public class CLogActionSet : PlayerActionSet
{
	public PlayerAction PreviousCommand { get; private set; }
	public PlayerAction NextCommand { get; private set; }
	public PlayerAction Toggle { get; private set; }
	public PlayerAction Focus { get; private set; }
	public PlayerAction Cheat { get; private set; }

	public CLogActionSet()
	{
		PreviousCommand = CreatePlayerAction("PrevCommand");
		NextCommand = CreatePlayerAction("NextCommand");
		Toggle = CreatePlayerAction("Toggle");
		Focus = CreatePlayerAction("Focus");
		Cheat = CreatePlayerAction("Cheat");
	}
}
