/// <summary>
/// Serializable concrete subclass of IUnifiedContainer for IPuzzleObjective, with no members of its
/// own.
/// </summary>
[System.Serializable]
public class IPuzzleObjectiveContainer : IUnifiedContainer<IPuzzleObjective>
{

}
