using WelviDex.Promises;

namespace WelviDex.Presence
{
    /// <summary>
    /// What the platform shows of the player's current activity.
    /// </summary>
    public interface IPresenceService
    {
        IPromise Initialize();

        IPromise SetPresence(string presence);

        IPromise<string> GetPresence();
    }
}
