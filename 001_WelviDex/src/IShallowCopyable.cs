/// <summary>
/// Can make a copy of itself that shares its contents with the original.
/// </summary>
public interface IShallowCopyable<T>
{
    T ShallowCopy();
}
