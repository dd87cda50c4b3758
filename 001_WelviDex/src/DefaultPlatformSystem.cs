/*
 * Platform system with no backend: it always reports initialized, resolves at once and does
 * nothing on shutdown.
 */
using WelviDex.Promises;

public class DefaultPlatformSystem : IPlatformSystem
{
    public bool Initialized { get { return true; } }

    public IPromise Initialize()
    {
        return Promise.Resolved();
    }

    public void Shutdown()
    {
    }
}
