/*
 * Singleton that removes a timed modifier from its stat after a delay, each watch running as its
 * own coroutine on this object.
 */
using System.Collections;
using UnityEngine;

public class ModifierWatcher : Singleton<ModifierWatcher>
{
    private void Update()
    {
    }

    public void AddWatch(Stat stat, Modifier mod, float duration)
    {
        StartCoroutine(StartWatch(stat, mod, duration));
    }

    private IEnumerator StartWatch(Stat stat, Modifier mod, float duration)
    {
        // WaitForSeconds uses scaled time, so setting Time.timeScale to zero also holds back the
        // expiry.
        yield return new WaitForSeconds(duration);
        stat.Remove(mod);
    }
}
