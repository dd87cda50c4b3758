using System;

/// <summary>
/// An idle animation index with its weight for the random idle choice.
/// </summary>
[Serializable]
public class WeightedIdleIndex
{
	/// <summary>
	/// The value given to the animator's idle parameter when this entry is chosen.
	/// </summary>
	public int idleIndex;

	/// <summary>
	/// Weight for random choice; a higher value makes this idle more likely.
	/// </summary>
	public int weight = 1;
}
