/*
 * Exposes the executing assembly's version string, cached in static fields on first read, plus a
 * shorter form with the last dot-separated part removed.
 */
using System;
using System.Reflection;
using UnityEngine;

public class VersionNumber : MonoBehaviour {

    public string fullStringReplacement = string.Empty;

    public static string Version {
        get {
            if (string.IsNullOrEmpty(version)) {
                version = FullVersion.Remove(FullVersion.LastIndexOf('.'));
            }

            return version;
        }
    }

    public static string FullVersion {
        get {
            if (string.IsNullOrEmpty(fullVersion)) {
                fullVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }

            return fullVersion;
        }
    }

    private static string fullVersion = string.Empty;
    private static string version = string.Empty;

}
