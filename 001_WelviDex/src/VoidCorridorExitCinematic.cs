/*
 * On finish, deactivates the karah object and calls the player's SetArmGlow with 7.5.
 */
using UnityEngine;

public class VoidCorridorExitCinematic : AbstractCinematic {
    [SerializeField]
    private GameObject karah;
	
    protected override void OnFinishedPlaying(bool skipped) {
        base.OnFinishedPlaying(skipped);
        karah.SetActive(false);
        Player.Instance.SetArmGlow(7.5f);
    }
}
