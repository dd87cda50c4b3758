/*
 * Static registry that maps a type to a factory delegate. Register replaces any earlier entry for
 * the same type. Resolve calls the delegate on every request, or logs and returns default(T) when
 * the type was never registered.
 */
using System;
using System.Collections.Generic;
using WelviDex.Logger;

public static class ServiceLocator
{
    private static Dictionary<Type, Func<object>> services = new Dictionary<Type, Func<object>>();

    public static void Register<T>(Func<T> resolver)
    {
        services[typeof(T)] = () => resolver();
    }

    public static T Resolve<T>()
    {
        if (services.TryGetValue(typeof(T), out Func<object> resolver))
        {
            return (T)resolver();
        }

        Logger.Log("Failed to fetch resource for type: " + typeof(T));
        return default(T);
    }

    public static void Reset()
    {
        services.Clear();
    }
}
