using UnityEngine;

/// <summary>
/// Cinematic for entering the void corridor
/// </summary>
public class VoidCorridorEnterCinematic : AbstractCinematic {
    [SerializeField]
    private GameObject karah;
	
    protected override void OnFinishedPlaying(bool skipped) {
        base.OnFinishedPlaying(skipped);
        // karah must be assigned, and the lantern is hidden instantly once the cutscene ends.
        karah.SetActive(true);
        Player.Instance.LanternWrapper.InstantHide();
    }
}
