using UnityEngine;

namespace WelviDex.Presence
{
    public static class PresenceServiceFactory
    {
        /// <summary>
        /// Create a presence service.
        /// </summary>
        /// <returns>A valid presence service. The default service is returned.</returns>
        public static IPresenceService Create()
        {
            IPresenceService service = new DefaultPresenceService();

            return service;
        }

        public static void CreatePresenceServiceManager()
        {
            // Persists across scene loads, so it should only be called once; each call adds
            // another manager.
            GameObject presenceManager = new GameObject("__PresenceManager");
            presenceManager.AddComponent<PresenceManager>();
            UnityEngine.Object.DontDestroyOnLoad(presenceManager);
        }
    } 
}
