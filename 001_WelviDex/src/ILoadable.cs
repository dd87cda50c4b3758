/// <summary>
/// Something that loads over time and tells how far it is, from 0 to 1.
/// </summary>
public interface ILoadable
{
    float Progress { get; }
}
