using WelviDex.Promises;

namespace WelviDex.Presence
{
    /// <summary>
    /// Used for when there are no platform specific services for presence.
    /// </summary>
    public class DefaultPresenceService : IPresenceService
    {
        /// <summary>
        /// Every call resolves at once and does nothing; GetPresence always yields an empty string.
        /// </summary>
        public IPromise Initialize()
        {
            return Promise.Resolved();
        }

        public IPromise SetPresence(string presence)
        {
            return Promise.Resolved();
        }

        public IPromise<string> GetPresence()
        {
            return Promise<string>.Resolved(string.Empty);
        }
    }
}
