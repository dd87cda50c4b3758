/*
 * Loads assets from Unity Resources asynchronously and hands them back through a promise that
 * resolves once loading completes. A lazily created GameObject, kept across scene loads, carries
 * the CoroutineStarter that runs every load routine, so callers need no MonoBehaviour of their
 * own.
 */
using WelviDex.Promises;
using System.Collections;
using UnityEngine;

public static class ResourceLoader
{
    private static GameObject coroutineContainer;

    private static CoroutineStarter coroutineStarter;

    public static CoroutineStarter CoroutineStarter
    {
        get
        {
            // Unity's overloaded bool test treats a destroyed object as false, so the container
            // and its starter are rebuilt if the container has been destroyed.
            if(!coroutineContainer)
            {
                coroutineContainer = new GameObject("!ResourceLoader");
                Object.DontDestroyOnLoad(coroutineContainer);
                coroutineStarter = coroutineContainer.AddComponent<CoroutineStarter>();
            }
            return coroutineStarter;
        }
    }

    public static IPromise<T> LoadResourceAsync<T>(string path) where T : Object
    {
        var promise = new Promise<T>();
        CoroutineStarter.StartCoroutine(LoadResourceAsync(path, promise));
        return promise;
    }

    private static IEnumerator LoadResourceAsync<T>(string path, Promise<T> promise) where T : Object
    {
        ResourceRequest request = Resources.LoadAsync<T>(path);
        yield return request;
        // request.asset is null when nothing is found at path, and "as T" gives null for an asset
        // of another type, so the promise may resolve with null.
        promise.Resolve(request.asset as T);
    }
}
