using Pathfinding;

/// <summary>
/// The AIPath movement script as behaviour tree tasks drive it: it can be told to stop.
/// </summary>
public class AIPathAgent : AIPath
{
	/// <summary>
	/// Stops the agent where it is: it neither moves nor asks for new paths until told again.
	/// </summary>
	public void Stop()
	{
		canMove = false;
		canSearch = false;
	}
}
