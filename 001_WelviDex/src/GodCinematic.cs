/*
 * Base for god cinematics. It exposes the additive scene name to subclasses, plus an optional
 * corruption object that ActivateCorruption switches on.
 */
using UnityEngine;

public class GodCinematic : AbstractCinematic {
    [SerializeField]
    private string cinematicScene;
    protected string CinematicScene {
        get {
            return cinematicScene;
        }
    }
    
    [SerializeField]
    private GameObject corruption;

    protected void ActivateCorruption() {
        if (corruption != null) {
            corruption.SetActive(true);
        }
    }
}
