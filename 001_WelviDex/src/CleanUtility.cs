using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System;

/// <summary>
/// The cleanup utility provides a simple way to destroy any objects within the game
/// that need to be replaced at the start of each "match".
/// </summary>
public static class CleanUtility
{

    /// <summary>
    /// Names starting with these prefixes mark objects that Clean must never destroy.
    /// </summary>
    private static string[] superSystemIdentifiers = new string[] { "!", "__" };

    /// <summary>
    /// Destroys every object whose name is blacklisted. Whitelisted names are kept. Otherwise an
    /// object is destroyed if its name starts with "_" or any component derives from
    /// Singleton&lt;&gt; or is CleanupObject. Matching is by exact object name.
    /// </summary>
    public static void Clean(List<string> whitelist, List<string> blacklist)
    {
        GameObject[] objects = GameObject.FindObjectsOfType<GameObject>();

        foreach (GameObject obj in objects)
        {
            // Destroying a parent also destroys its children, which then appear as destroyed Unity
            // objects later in the array and compare equal to null.
            if (obj == null)
            {
                // skip what would be destroyed
                continue;
            }

            if (blacklist.Contains(obj.name))
            {
                // DestroyImmediate takes effect at once, so later null checks in this same pass
                // already see the object as gone.
                GameObject.DestroyImmediate(obj);
                continue;
            }

            if (whitelist.Contains(obj.name))
            {
                continue;
            }

            Component[] components = obj.GetComponents<Component>();
            foreach (Component component in components)
            {

                // This test depends only on the object, yet it sits inside the component loop, so
                // every component repeats it.
                if (StartsWith(obj.name, superSystemIdentifiers))
                {
                    // skip, should not be in here. Should be on "!" object
                    continue;
                }

                Type monoType = component.GetType();


                if (IsSubclassOfRawGeneric(typeof(Singleton<>), monoType) ||
                    StartsWith(obj.name, "_") ||
                    ExplicitlyMarked(monoType))
                {
                    // Destroy the whole object (don't need to cascade all components likely)
                    GameObject.DestroyImmediate(obj);

                    // Break out, to keep clean, if we have already destroyed the gameobject
                    break;
                }
            }
        }
    }

    private static bool ExplicitlyMarked(Type toCheck)
    {
        // Matches only the exact marker type, not subclasses of CleanupObject.
        return toCheck == typeof(CleanupObject);
    }

    private static bool StartsWith(string name, params string[] systemIdentifiers)
    {
        if (string.IsNullOrEmpty(name))
        {
            return false;
        }

        foreach (string ident in systemIdentifiers)
        {
            // Returns false at the first identifier longer than the name, without checking the
            // identifiers after it.
            if (ident.Length > name.Length)
            {
                return false;
            }

            // Uses culture-sensitive comparison because no StringComparison is passed.
            if (name.StartsWith(ident))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Walks up the base-type chain comparing open generic definitions, so a class deriving from
    /// Singleton&lt;Foo&gt; matches typeof(Singleton&lt;&gt;).
    /// </summary>
    private static bool IsSubclassOfRawGeneric(Type generic, Type toCheck)
    {
        while (toCheck != null && toCheck != typeof(object))
        {
            var cur = toCheck.IsGenericType ? toCheck.GetGenericTypeDefinition() : toCheck;
            if (generic == cur)
            {
                return true;
            }
            toCheck = toCheck.BaseType;
        }
        return false;
    }
}
