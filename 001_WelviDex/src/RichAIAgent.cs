using Pathfinding;
using UnityEngine;

/// <summary>
/// The RichAI movement script as behaviour tree tasks drive it: they can turn it.
/// </summary>
public class RichAIAgent : RichAI
{
	/// <summary>
	/// Turns the agent about the Y axis towards the direction, at its rotation speed.
	/// </summary>
	public new void RotateTowards(Vector3 direction)
	{
		base.RotateTowards(direction);
	}
}
