/*
 * On Start, resets World's default and live area state to the inspector-assigned list.
 */
using WelviDex.Storage;
using UnityEngine;

public class ResetWorldData : MonoBehaviour {

    [SerializeField]
    private Area[] areas;

    private void Start() {
        World.Reset(areas);
    }
}
