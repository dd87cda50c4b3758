/*
 * Hides the void object as the cinematic starts. Once it finishes, it has the Teleporter load
 * "credits", passing false and 2.25.
 */
using UnityEngine;

public class VoidCinematic : AbstractCinematic {
    [SerializeField]
    private GameObject voidObject;
    protected override void OnStartedPlaying() {
        voidObject.SetActive(false);
        base.OnStartedPlaying();
    }
    protected override void OnFinishedPlaying(bool skipped) {
        base.OnFinishedPlaying(skipped);
        Singleton<Teleporter>.Instance.LoadLevel("credits", false, 2.25f);  
    }
}
