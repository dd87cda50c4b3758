/*
 * On Awake, writes the full version to version.txt beside the executable. Any exception from the
 * write is swallowed, so startup continues.
 */
using System.IO;
using UnityEngine;

public class VersionWriter : MonoBehaviour {

    private void Awake() {
        try {
            File.WriteAllText(Path.Combine(Paths.ExecutablePath, "version.txt"), VersionNumber.FullVersion);
        } catch {}
    }
}
