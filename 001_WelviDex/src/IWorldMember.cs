/// <summary>
/// Something in a world piece that keeps the piece active while it is there.
/// </summary>
public interface IWorldMember
{
}
