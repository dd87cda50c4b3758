/*
 * Forwards a level name to Teleporter.Instance.LoadLevel with fixed arguments.
 */
using UnityEngine;

public class LoadLevel : MonoBehaviour
{
    public LoadLevel()
    {
    }
    
    public void LoadLevelByName(string level)
    {
        Teleporter.Instance.LoadLevel(level, false, 2.25f);
    }
}
