/*
 * Reports one ambience zone to the AmbienceHandler as the player enters or leaves this trigger
 * collider. With the flag off, Start instead makes this zone the only one in the handler's list
 * and entering does nothing. Leaving still removes the zone in both modes.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class AmbienceZoneTrigger : MonoBehaviour
{
    private AmbienceHandler ambienceHandler;

    [SerializeField] private AmbienceHandler.AmbienceZone ambienceZone = AmbienceHandler.AmbienceZone.Silence;
    /// <summary>
    /// When true, the zone is added on trigger entry. When false, the zone is set once at Start
    /// after all other zones are cleared.
    /// </summary>
    [SerializeField] private bool OnForOnTriggerOffForOnLevelLoaded = true;

    private void Start()
    {
        ambienceHandler = Singleton<AmbienceHandler>.Instance;

        Singleton<Teleporter>.Instance.OnPlayerWasPlaced += OnPlayerWasPlaced;

        if(OnForOnTriggerOffForOnLevelLoaded == false && ambienceHandler != null)
        {
            ambienceHandler.ClearZones();
            ambienceHandler.AddZone(ambienceZone);
        }
    }

    public void OnDisable()
    {
        Teleporter instance = Singleton<Teleporter>.Instance;
        if(instance != null)
        {
            instance.OnPlayerWasPlaced -= OnPlayerWasPlaced;
        }
    }

    public void OnDestroy()
    {
        Teleporter instance = Singleton<Teleporter>.Instance;
        if (instance != null)
        {
            instance.OnPlayerWasPlaced -= OnPlayerWasPlaced;
        }
    }

    private void OnPlayerWasPlaced(UnityEngine.SceneManagement.Scene scene)
    {
        // The collider is switched back on each time the Teleporter reports the player placed.
        GetComponent<Collider>().enabled = true;
    }

    private void OnTriggerEnter(Collider col)
    {
        if (OnForOnTriggerOffForOnLevelLoaded)
        {
            Player player = col.GetComponent<Player>();

            if (player != null && ambienceHandler != null)
            {
                ambienceHandler.AddZone(ambienceZone);
            }
        }
    }

    private void OnTriggerExit(Collider col)
    {
        Player player = col.GetComponent<Player>();

        if(player != null && ambienceHandler != null)
        {
            ambienceHandler.RemoveZone(ambienceZone);
        }
    }
}
