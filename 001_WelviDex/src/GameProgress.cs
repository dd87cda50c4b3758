/*
 * Singleton store of named true/false progress flags. SetProgress inserts or overwrites a key,
 * then logs every stored entry. GetProgress returns false for keys never set, so a missing key
 * reads the same as false.
 */
using System.Collections.Generic;
using WelviDex.Logger;
using UnityEngine;

public class GameProgress : Singleton<GameProgress>
{
    private Dictionary<string, bool> internalProgress = new Dictionary<string, bool>();

    public void SetProgress(string key, bool value)
    {
        if (this.internalProgress.ContainsKey(key))
        {
            this.internalProgress[key] = value;
        }
        else
        {
            this.internalProgress.Add(key, value);
        }

        this.Debug();
    }

    public bool GetProgress(string key)
    {
        return this.internalProgress.ContainsKey(key) ? this.internalProgress[key] : false;
    }

    public void Debug()
    {
        foreach (var pair in this.internalProgress)
        {
            WelviDex.Logger.Logger.Log("[PROGRESS] " + pair.Key + ": " + pair.Value);
        }
    }
}
