using System;
using UnityEngine;

/// <summary>
/// A component of which the game holds one: <see cref="Instance"/> answers the live one, or makes
/// it (from the <see cref="PrefabAttribute"/> prefab, else on a new object named by
/// <see cref="SingletonNameAttribute"/> or the type). A second one destroys itself. Singletons
/// survive scene loads, but for a prefab that is not persistent. After the application began to
/// quit, <see cref="Instance"/> is null.
/// </summary>
public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    private static T instance;
    private static bool quitting;

    public static T Instance
    {
        get
        {
            if (quitting)
            {
                return null;
            }

            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }

            if (instance == null)
            {
                instance = Create();
            }

            return instance;
        }
    }

    private static T Create()
    {
        var prefab = (PrefabAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(PrefabAttribute));
        if (prefab != null)
        {
            var asset = Resources.Load<GameObject>(prefab.Name);
            if (asset != null)
            {
                var made = Instantiate(asset);
                made.name = prefab.Name;
                return made.GetComponent<T>();
            }
        }

        var singletonName = (SingletonNameAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(SingletonNameAttribute));
        string name = singletonName != null ? singletonName.Name : prefab != null ? prefab.Name : typeof(T).Name;
        return new GameObject(name).AddComponent<T>();
    }

    protected virtual void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }

        instance = (T)this;
        var prefab = (PrefabAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(PrefabAttribute));
        if ((prefab == null || prefab.Persistent) && transform.parent == null)
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    protected virtual void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    protected virtual void OnApplicationQuit()
    {
        quitting = true;
    }
}
