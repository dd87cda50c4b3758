/*
 * Platform system backed by the Galaxy API. Initialize starts the SDK, Update pumps its data every
 * frame, and Shutdown stops it.
 */
using WelviDex.Logger;
using WelviDex.Promises;
using Galaxy.Api;
using System;
using UnityEngine;
using Logger = WelviDex.Logger.Logger;

public class GalaxyPlatformSystem : MonoBehaviour, IPlatformSystem
{
    public bool Initialized { get; private set; }

    public bool IsStarted { get; private set; }

    public IPromise Initialize()
    {
        try
        {
            GalaxyInstance.Init("YOUR_GALAXY_CLIENT_ID", "YOUR_GALAXY_CLIENT_SECRET");
            IsStarted = true;
        }
        catch (Exception e)
        {
            // An Init failure is only logged. Initialized still becomes true and the promise still
            // resolves, so startup continues, and IsStarted records whether the SDK is running.
            IsStarted = false;
            Logger.Log(e.Message);
        }

        Initialized = true;
        Logger.Log("Initialized Galaxy");

        return Promise.Resolved();
    }

    public void Shutdown()
    {
        GalaxyInstance.Shutdown();
    }

    public void Update()
    {
        Galaxy.Api.GalaxyInstance.ProcessData();
    }
}
