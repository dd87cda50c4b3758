/// <summary>
/// An entry of a weighted random choice; a higher weight makes the entry more likely to be chosen.
/// </summary>
public interface IWeightedEntry
{
	float Weight { get; set; }
}
