/*
 * Picks one ambience playlist at a time from the list of zones the player is inside. Triggers call
 * AddZone and RemoveZone. The CurrentAmbienceZone setter changes the playlist only when the zone
 * really differs, and only once the list holds a single entry, so overlapping zones keep whatever
 * was already playing. Teleporter loading events clear the list: while a level loads, Silence is
 * the only zone, and the loaded level starts with an empty list until a trigger adds a zone.
 * ChangeAmbience maps each zone to its serialized playlist name and asks the ambience
 * PlaylistController to play it.
 */
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AmbienceHandler : Singleton<AmbienceHandler>
{
    /// <summary>
    /// Playlist names are set in the Inspector, one per zone; an empty name makes TriggerPlaylist
    /// skip that zone.
    /// </summary>
    [UnityEngine.SerializeField] private string overworldPlaylistName;
    [UnityEngine.SerializeField] private string southCavePlaylistName;
    [UnityEngine.SerializeField] private string northCavePlaylistName;

    [UnityEngine.SerializeField] private string westTemplePlaylistName;
    [UnityEngine.SerializeField] private string eastTemplePlaylistName;
    [UnityEngine.SerializeField] private string northTemplePlaylistName;

    [UnityEngine.SerializeField] private string voidCorridorPlaylistName;
    [UnityEngine.SerializeField] private string voidRealmPlaylistName;
    [UnityEngine.SerializeField] private string voidPrisonPlaylistName;

    [UnityEngine.SerializeField] private string silencePlaylistName;

    private PlaylistController playlistController;

	/// <summary>
	/// Zones the player is currently inside, in order of entry. Duplicates are kept, so each
	/// AddZone needs a matching RemoveZone.
	/// </summary>
	private List<AmbienceZone> zones;
    private AmbienceZone currentAmbienceZone;
    /// <summary>
    /// None and COUNT have no case in ChangeAmbience, so setting either one starts no playlist.
    /// </summary>
    public enum AmbienceZone
    {
        Overworld,
        SouthCave,
        NorthCave,
        WestTemple,
        EastTemple,
        NorthTempel,
        VoidCorridor,
        VoidRealm,
        VoidPrison,
        Silence,
        None,
        COUNT,
    }

    private AmbienceZone CurrentAmbienceZone
    {
        get
        {
            return this.currentAmbienceZone;
        }

        set
        {
            // Setting the same zone again is ignored, so re-entering a zone does not restart its
            // playlist.
            if(this.currentAmbienceZone != value)
            {
                this.currentAmbienceZone = value;
                this.ChangeAmbience();
            }
        }
    }

    protected override void Awake()
    {
        base.Awake();
        zones = new List<AmbienceZone>();
    }

    private void Start()
    {
        Singleton<Teleporter>.Instance.OnStartedLoadingLevel += OnStartedLoadingLevel;
        Singleton<Teleporter>.Instance.OnLevelLoaded += OnActualLevelLoaded;
        // While this is null, ChangeAmbience does nothing, but the setter still records the new
        // zone, so setting that same zone again later will not play it.
        playlistController = PlaylistControllers.AmbienceController;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        Teleporter instance = Singleton<Teleporter>.Instance;
        if (instance != null)
        {
            instance.OnStartedLoadingLevel -= OnStartedLoadingLevel;
            instance.OnLevelLoaded -= OnActualLevelLoaded;
        }
    }

    private void OnStartedLoadingLevel(string name)
    {
        // Clearing and then adding Silence leaves exactly one entry, so AddZone switches to
        // Silence for the load.
        Reset();
        AddZone(AmbienceZone.Silence);
    }

    private void OnActualLevelLoaded(Scene scene)
    {
        // The current zone stays as it was, which is Silence after a load, until a trigger adds a
        // zone to the emptied list.
        Reset();
    }

    public void ClearZones()
    {
        Reset();
    }

    private void Reset()
    {
        zones.Clear();
    }

    public void AddZone(AmbienceZone zone)
    {
        zones.Add(zone);

        // Only a zone added to an empty list takes effect. With Overworld already listed, entering
        // WestTemple gives [Overworld, WestTemple] and the ambience stays Overworld.
        if(zones.Count == 1)
        {
            CurrentAmbienceZone = zones[0]; 
        }
    }

    public void RemoveZone(AmbienceZone zone)
    {
        zones.Remove(zone);

        // Continuing the example, leaving Overworld leaves [WestTemple], so WestTemple now plays.
        // Dropping to zero zones, or to two or more, changes nothing.
        if (zones.Count == 1)
        {
            this.CurrentAmbienceZone = zones[0];
        }
    }

    private void ChangeAmbience()
    {
        if(playlistController == null)
        {
            return;
        }

        switch (this.currentAmbienceZone)
        {
            case AmbienceZone.EastTemple:
                this.TriggerPlaylist(this.playlistController, eastTemplePlaylistName);
                break;
            case AmbienceZone.NorthCave:
                this.TriggerPlaylist(this.playlistController, northCavePlaylistName);
                break;
            case AmbienceZone.NorthTempel:
                this.TriggerPlaylist(this.playlistController, northTemplePlaylistName);
                break;
            case AmbienceZone.Overworld:
                this.TriggerPlaylist(this.playlistController, overworldPlaylistName);
                break;
            case AmbienceZone.Silence:
                this.TriggerPlaylist(this.playlistController, silencePlaylistName);
                break;
            case AmbienceZone.SouthCave:
                this.TriggerPlaylist(this.playlistController, southCavePlaylistName);
                break;
            case AmbienceZone.VoidCorridor:
                this.TriggerPlaylist(this.playlistController, voidCorridorPlaylistName);
                break;
            case AmbienceZone.VoidPrison:
                this.TriggerPlaylist(this.playlistController, voidPrisonPlaylistName);
                break;
            case AmbienceZone.VoidRealm:
                this.TriggerPlaylist(this.playlistController, voidRealmPlaylistName);
                break;
            case AmbienceZone.WestTemple:
                this.TriggerPlaylist(this.playlistController, westTemplePlaylistName);
                break;
        }
    }

    private void TriggerPlaylist(PlaylistController controller, string name)
    {
        if(controller == null || string.IsNullOrEmpty(name))
        {
            return;
        }

        controller.TriggerPlaylistClip(name);
    }
}
