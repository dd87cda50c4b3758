/*
 * On Start, asks the music playlist controller to change to the playlist named Silence, passing
 * true.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Cleanup : MonoBehaviour
{

    [SerializeField]
    private bool transitionToMainMenuWhenDone;

    void Start()
    {
        this.SwitchMusicPlaylist();
    }

    private void SwitchMusicPlaylist()
    {
        PlaylistControllers.MusicController.ChangePlaylist("Silence", true);
    }
}
