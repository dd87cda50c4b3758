/*
 * Static relay for area events: NotifyOnEnter and NotifyOnExit raise OnEntered and OnExit with
 * their arguments, doing nothing when no handler is subscribed.
 */
using System;

public static class AreaNotification
{
    public static event Action<string, string, bool> OnEntered;

    public static event Action<string> OnExit;

    public static void NotifyOnEnter(string translatedName, string area, bool discovered) 
    {
        if (OnEntered != null) {
            OnEntered(translatedName, area, discovered);
        }
    }

    public static void NotifyOnExit(string area)
    {
        if (OnExit != null) {
            OnExit(area);
        }
    }
}
