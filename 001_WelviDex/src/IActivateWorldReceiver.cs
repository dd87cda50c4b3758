/// <summary>
/// Told when the world piece it belongs to becomes active.
/// </summary>
public interface IActivateWorldReceiver
{
    void Activate(WorldPiece piece);
}
