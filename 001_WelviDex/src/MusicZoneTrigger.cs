/*
 * Reports this trigger's music zone to the MusicHandler singleton when a Player enters or leaves,
 * so the handler can track overlapping zones. It also listens for the Teleporter's player-placed
 * event and re-enables its collider when that event fires.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MusicZoneTrigger : MonoBehaviour
{
    [SerializeField] MusicHandler.MusicZone musicZone = MusicHandler.MusicZone.Silence;

    MusicHandler musicHandler;

    private void Start()
    {
        musicHandler = Singleton<MusicHandler>.Instance;
        Singleton<Teleporter>.Instance.OnPlayerWasPlaced += OnPlayerWasPlaced;
    }

    public void OnDisable()
    {
        Teleporter teleporter = Singleton<Teleporter>.Instance;
        if (teleporter != null)
            teleporter.OnPlayerWasPlaced -= OnPlayerWasPlaced;
    }

    public void OnDestroy()
    {
        Teleporter teleporter = Singleton<Teleporter>.Instance;
        if (teleporter != null)
            teleporter.OnPlayerWasPlaced -= OnPlayerWasPlaced;
    }

    private void OnPlayerWasPlaced(Scene scene)
    {
        // Re-enables the collider each time the player is placed.
        GetComponent<Collider>().enabled = true;
    }

    private void OnTriggerEnter(Collider col)
    {
        Player player = col.GetComponent<Player>();
        if (player != null && musicHandler != null)
        {
            // Each entry adds the zone to the handler's list once more, and the matching exit
            // removes one occurrence.
            musicHandler.AddZone(musicZone);
        }
    }

    private void OnTriggerExit(Collider col)
    {
        Player player = col.GetComponent<Player>();
        if (player != null && musicHandler != null)
        {
            musicHandler.RemoveZone(musicZone);
        }
    }
}
