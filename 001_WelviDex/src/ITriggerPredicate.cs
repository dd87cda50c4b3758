/// <summary>
/// A condition a trigger checks before it fires.
/// </summary>
public interface ITriggerPredicate
{
    bool Passes();
}
