/// <summary>
/// Can make a copy of itself that shares nothing with the original.
/// </summary>
public interface IDeepCopyable<T>
{
    T DeepCopy();
}
