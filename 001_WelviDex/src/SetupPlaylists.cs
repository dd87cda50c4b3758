/*
 * Publishes the three playlist controllers assigned in the inspector through static properties.
 * Components such as MusicHandler and PlayAmbiencePlaylist then fetch them without scene
 * references.
 */
using DarkTonic.MasterAudio;

using UnityEngine;

public static class PlaylistControllers
{
    public static PlaylistController MusicController { get; set; }
    public static PlaylistController AmbienceController { get; set; }
    public static PlaylistController FlyFastWindController { get; set; }
}

public class SetupPlaylists : MonoBehaviour
{
    [SerializeField] private PlaylistController musicController;
    [SerializeField] private PlaylistController ambienceController;
    [SerializeField] private PlaylistController flyFastWindController;

    /// <summary>
    /// The properties are filled in Awake, so readers that fetch the controllers in Start find them
    /// set.
    /// </summary>
    private void Awake()
    {
        PlaylistControllers.MusicController = musicController;
        PlaylistControllers.AmbienceController = ambienceController;
        PlaylistControllers.FlyFastWindController = flyFastWindController;
    }
}
