/// <summary>
/// An ILoadable whose Progress always reports zero; Loading falls back to it.
/// </summary>
public class DefaultLoadable : ILoadable
{
    public float Progress
    {
        get { return 0; }
    }
}
