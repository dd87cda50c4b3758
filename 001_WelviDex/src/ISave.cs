/// <summary>
/// A saved game, as the storages hand it on.
/// </summary>
public interface ISave
{
}
