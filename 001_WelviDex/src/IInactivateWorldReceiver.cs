/// <summary>
/// Told when the world piece it belongs to becomes inactive.
/// </summary>
public interface IInactivateWorldReceiver
{
    void Inactivate(WorldPiece piece);
}
