/*
 * Holds the single global ILoadable. The getter substitutes the DefaultLoadable for null, while
 * each set raises ChangedLoadable with the value as assigned, even null.
 */
using System;

public static class Loading
{
    private static ILoadable defaultLoadable = new DefaultLoadable();

    private static ILoadable currentLoadable = defaultLoadable;
    public static ILoadable CurrentLoadable
    {
        get
        {
            if (currentLoadable == null)
            {
                currentLoadable = defaultLoadable;
            }
            return currentLoadable;
        }
        set
        {
            currentLoadable = value;
            RaiseChangedLoadable(currentLoadable);
        }
    }

    public static event Action<ILoadable> ChangedLoadable;
    private static void RaiseChangedLoadable(ILoadable obj)
    {
        // The local copy keeps the null check and the call on one delegate instance.
        var handler = ChangedLoadable;
        if (handler != null)
        {
            handler(obj);
        }
    }
}
