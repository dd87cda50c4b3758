/*
 * Switches the ambience playlist controller to a configured playlist, either at Start when
 * playAtStart is set or whenever PlayPlaylist is called.
 */
using UnityEngine;

using DarkTonic.MasterAudio;

public class PlayAmbiencePlaylist : MonoBehaviour
{
    [SerializeField] private string playlistName;
    [SerializeField] private bool playFirstClip;

    [SerializeField] private bool playAtStart;

    private PlaylistController controller;

    private void Start()
    {
        controller = PlaylistControllers.AmbienceController;

        if (playAtStart)
            PlayPlaylist();
    }

    public void PlayPlaylist()
    {
        // Needs Start to have run first, because the controller is fetched there.
        controller.ChangePlaylist(playlistName, playFirstClip);
    }
}
