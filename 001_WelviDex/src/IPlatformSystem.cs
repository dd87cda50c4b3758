using WelviDex.Promises;

/// <summary>
/// The platform the game runs on (its SDK): started by <see cref="Initialize"/>, stopped by
/// <see cref="Shutdown"/>.
/// </summary>
public interface IPlatformSystem
{
    bool Initialized { get; }

    IPromise Initialize();

    void Shutdown();
}
