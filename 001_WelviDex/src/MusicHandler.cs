/*
 * Drives the music playlist from the zone the player is in and from how the player is moving. Zone
 * triggers call AddZone and RemoveZone, and a change of CurrentMusicZone starts a chain of
 * coroutines on this object's own Timing: FadeOut lowers the playlist volume, Crossfade switches
 * to the playlist mapped to the zone, and FadeIn raises the volume again. Each stage stores its
 * successor in fadeRoutine. currentFadeMode records which stage runs, and the zone setter uses it
 * to decide whether to restart, redirect or defer a change. Teleporter events clear the zone list
 * on respawn and level loads.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;

using MovementEffects;

using DarkTonic.MasterAudio;

using WelviDex.Extensions;

public class MusicHandler : Singleton<MusicHandler>
{
    #region fields
    /// <summary>
    /// Seconds for a full fade out and a full fade in; zero makes that fade jump straight to its
    /// end volume.
    /// </summary>
    [SerializeField] private float fadeOutTime = 2.0f;
    [SerializeField] private float fadeInTime = 2.0f;

    /// <summary>
    /// Lower bound for the playlist volume during fades; FadeOut also stops early once its curve
    /// reaches this value.
    /// </summary>
    [SerializeField] private float minVolume = 0.1f;

    /// <summary>
    /// Map fade progress from 0 to 1 onto playlist volume; the results are clamped to the range
    /// minVolume to 1.
    /// </summary>
    [SerializeField] private AnimationCurve fadeInCurve = new AnimationCurve();
    [SerializeField] private AnimationCurve fadeOutCurve = new AnimationCurve();

    /// <summary>
    /// How far the last fade in and the last fade out got, from 0 to 1, reset to 1 when a fade
    /// completes. The opposite fade starts at one minus this value, so an interrupted fade reverses
    /// from the point where it stopped.
    /// </summary>
    private float fadeInPercentageReference = 1.0f;
    private float fadeOutPercentageReference = 1.0f;

    private PlaylistController playlistController;

    /// <summary>
    /// Playlist names per zone: Crossfade picks from them and IsFadingOutCorrectPlaylist compares
    /// the playing playlist against them.
    /// </summary>
    [SerializeField] private string westSettlementPlaylistName;
    [SerializeField] private string westTemplePlaylistName;
    [SerializeField] private string westStatueIslanPlaylistName;
    [SerializeField] private string eastLargeTreePlaylistName;
    [SerializeField] private string eastTemplePlaylistName;
    [SerializeField] private string northTemplePlaylistName;
    [SerializeField] private string silencePlaylistName;

    [SerializeField] private string caveDronePlaylistName;
    [SerializeField] private string westTempleDronePlaylistName;
    [SerializeField] private string eastTempleDronePlaylistName;
    [SerializeField] private string northTempleDronePlaylistName;

    [SerializeField] private string introCavePlaylistName;
    [SerializeField] private string hubCavePlaylistName;
    [SerializeField] private string introCaveDestructionPlaylistName;
    [SerializeField] private string voidRealmPlaylistName;
    [SerializeField] private string NorthKeyCavePlaylistName;
    [SerializeField] private string EastKeyCavePlaylistName;
    [SerializeField] private string RiftCavePlaylistName;

    [SerializeField] private string FoxBearCavePlaylistName;
    [SerializeField] private string BearCavePlaylistName;

    /// <summary>
    /// Added to this object in Awake, so the fades run on this instance and can be killed one by
    /// one.
    /// </summary>
    private Timing timing;

    /// <summary>
    /// Set while ChangeSongDuringCrossfade waits for the playlist crossfade to end; no second
    /// waiter is started while it is set.
    /// </summary>
    private bool isChangingSongDuringCrossfade = false;

    private MusicZone currentMusicZone = MusicZone.Silence;

    private PlayerState currentPlayerState = PlayerState.StandingStill;

    /// <summary>
    /// Tracks which stage of the fade chain is running. None is the enum default, so the handler
    /// starts idle.
    /// </summary>
    private FadeMode currentFadeMode;

    /// <summary>
    /// Holds the latest zone requested during a crossfade. It is applied once the crossfade ends,
    /// so only the last request counts.
    /// </summary>
    private MusicZone queuedMusicZone = MusicZone.None;

    private MusicZone musicZoneLastFrame;

    /// <summary>
    /// Holds the zones whose triggers the player is inside, in entry order, with duplicates kept.
    /// </summary>
    private List<MusicZone> zones;

    /// <summary>
    /// Holds the handle of the live stage of the fade chain. Each stage replaces it when it starts
    /// the next one, so killing it stops whichever stage is running.
    /// </summary>
    IEnumerator<float> fadeRoutine;
    #endregion

    #region properties
    /// <summary>
    /// True from the start of FadeOut until FadeIn completes, because only the end of FadeIn sets
    /// the mode back to None.
    /// </summary>
    public bool IsFading
    {
        get { return currentFadeMode != FadeMode.None; }
    }

    public PlayerState CurrentPlayerState
    {
        get { return currentPlayerState; }
        // Only a real change of state triggers the clip for the new state.
        set
        {
            if (currentPlayerState != value)
            {
                currentPlayerState = value;

                SetSongDueToPlayerState();
            }
        }
    }

    public MusicZone CurrentMusicZone
    {
        get { return currentMusicZone; }
        set
        {
            if (currentMusicZone != value)
            {
                switch (currentFadeMode)
                {
                // When idle, the zone is applied and the fade chain starts.
                case FadeMode.None:
                {
                    currentMusicZone = value;
                    ChangeSong();
                    break;
                }
                // While fading in, the fade in is killed and a fade out starts from its current
                // level. The request is dropped while a deferred switch is pending.
                case FadeMode.In:
                {
                    if (!isChangingSongDuringCrossfade)
                    {
                        if (fadeRoutine != null)
                            timing.KillCoroutinesOnInstance(fadeRoutine);

                        currentMusicZone = value;

                        ChangeSong();
                    }
                    break;
                }
                // While fading out, the running FadeOut and the later Crossfade both read
                // currentMusicZone, so updating it redirects them without a restart.
                case FadeMode.Out:
                {
                    currentMusicZone = value;
                    break;
                }
                // While crossfading, only the newest request is kept, and a single waiter applies
                // it after the library crossfade ends.
                case FadeMode.Cross:
                {
                    queuedMusicZone = value;
                    if (!isChangingSongDuringCrossfade)
                    {
                        timing.RunCoroutineOnInstance(ChangeSongDuringCrossfade(value));
                    }
                    break;
                }
                }
            }
        }
    }

    private bool MusicZoneChanged { get { return currentMusicZone != musicZoneLastFrame; } }
    #endregion

    /// <summary>
    /// The values 0 to 2 index the current playlist's MusicSettings in SetSongDueToPlayerState.
    /// </summary>
    public enum PlayerState
    {
        Flying = 0,
        Running,
        StandingStill
    }

    public enum MusicZone
    {
        None = 0,
        WestSettlement,
        WestTemple,
        WestStatueIsland,
        EastLargeTree,
        EastTemple,
        NorthTemple,
        Silence,
        CaveDrone,
        WestTempleDrone,
        EastTempleDrone,
        NorthTempleDrone,
        IntroCave,
        HubCave,
        IntroCaveDestruction,
        VoidRealm,
        NorthKeyCave,
        EastKeyCave,
        RiftCave,
        FoxBearCave,
        BearCave,
        COUNT
    }

    /// <summary>
    /// Stages of a zone change: Out lowers the volume, Cross swaps the playlist, In raises the
    /// volume, and None is idle.
    /// </summary>
    public enum FadeMode
    {
        None = 0,
        In,
        Out,
        Cross
    }

    //Singleton-ish
    protected override void Awake()
    {
        base.Awake();

        zones = new List<MusicZone>();
        musicZoneLastFrame = currentMusicZone;

        timing = this.GetOrAddComponent<Timing>();
    }

    private void Start()
    {
        Teleporter.Instance.OnStartedLoadingLevel += OnStartedLoadingLevel;
        Teleporter.Instance.OnLevelLoaded += OnActualLevelLoaded;
        Teleporter.Instance.OnRespawn += OnRespawn;

        // Reads the controller that SetupPlaylists publishes in its Awake, so that Awake has to
        // have run before this Start.
        playlistController = PlaylistControllers.MusicController;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        var teleporter = Teleporter.Instance;

        // Unsubscribes only while a Teleporter instance is still available.
        if (teleporter != null)
        {
            teleporter.OnStartedLoadingLevel -= OnStartedLoadingLevel;
            teleporter.OnLevelLoaded -= OnActualLevelLoaded;
            teleporter.OnRespawn -= OnRespawn;
        }
    }

    private void OnRespawn()
    {
        Reset();
    }

    //need this for title menu and intro cave
    private void OnStartedLoadingLevel(string level)
    {
        // Clearing the list and then adding Silence leaves exactly one zone. AddZone therefore
        // sets CurrentMusicZone to Silence, and the music fades over to the silence playlist.
        Reset();
        AddZone(MusicZone.Silence);
    }

    private void OnActualLevelLoaded(Scene scene)
    {
        // Only clears the zone list; the current music keeps playing until a trigger adds a zone.
        Reset();
    }

    private void ChangeSong()
    {
        // Starts the chain FadeOut, Crossfade, FadeIn; the stored handle lets a later zone change
        // kill the live stage.
        fadeRoutine = timing.RunCoroutineOnInstance(FadeOut());
    }

    public void Reset()
    {
        // Clears the zones without touching the music, so the next trigger entered becomes the
        // current zone.
        zones.Clear();
    }

    /// <summary>
    /// Only the first zone entered sets the music; overlapping zones entered later are recorded but
    /// do not switch it. Example: entering A gives [A] and A plays; entering B next gives [A, B]
    /// and A keeps playing.
    /// </summary>
    public void AddZone(MusicZone zone)
    {
        zones.Add(zone);

        if (zones.Count == 1)
        {
            CurrentMusicZone = zones[0];
        }
    }

    /// <summary>
    /// Removes one occurrence, and when exactly one zone remains it becomes current. Continuing the
    /// example, leaving A gives [B] and B plays. Leaving the last zone keeps the current music.
    /// </summary>
    public void RemoveZone(MusicZone zone)
    {
        zones.Remove(zone);

        if (zones.Count == 1)
        {
            CurrentMusicZone = zones[0];
        }
    }

    /// <summary>
    /// Waits frame by frame for the playlist crossfade to end. It then kills the live stage and
    /// applies queuedMusicZone rather than its argument, so requests made while it waits replace
    /// earlier ones.
    /// </summary>
    private IEnumerator<float> ChangeSongDuringCrossfade(MusicZone value)
    {
        isChangingSongDuringCrossfade = true;
        while (playlistController.IsCrossFading)
        {
            yield return 0;
        }
        if (fadeRoutine != null)
            timing.KillCoroutinesOnInstance(fadeRoutine);
        currentMusicZone = queuedMusicZone;
        isChangingSongDuringCrossfade = false;
        ChangeSong();
    }

    private IEnumerator<float> Crossfade()
    {
        // Marks the crossfade stage, so zone changes are queued instead of interrupting the
        // playlist switch.
        currentFadeMode = FadeMode.Cross;

        // Reads the zone only now, so changes made during FadeOut are honoured; a zone with no
        // case here leaves the playlist unchanged.
        switch (currentMusicZone)
        {
        case MusicZone.EastLargeTree:
            playlistController.ChangePlaylist(eastLargeTreePlaylistName, true);
            break;

        case MusicZone.EastTemple:
            playlistController.ChangePlaylist(eastTemplePlaylistName, true);
            break;

        case MusicZone.NorthTemple:
            playlistController.ChangePlaylist(northTemplePlaylistName, true);
            break;

        case MusicZone.Silence:
            playlistController.ChangePlaylist(silencePlaylistName, true);
            break;

        case MusicZone.WestSettlement:
            playlistController.ChangePlaylist(westSettlementPlaylistName, true);
            break;

        case MusicZone.WestStatueIsland:
            playlistController.ChangePlaylist(westStatueIslanPlaylistName, true);
            break;

        case MusicZone.WestTemple:
            playlistController.ChangePlaylist(westTemplePlaylistName, true);
            break;

        case MusicZone.WestTempleDrone:
            playlistController.ChangePlaylist(westTempleDronePlaylistName, true);
            break;

        case MusicZone.EastTempleDrone:
            playlistController.ChangePlaylist(eastTempleDronePlaylistName, true);
            break;

        case MusicZone.NorthTempleDrone:
            playlistController.ChangePlaylist(northTempleDronePlaylistName, true);
            break;

        case MusicZone.CaveDrone:
            playlistController.ChangePlaylist(caveDronePlaylistName, true);
            break;

        case MusicZone.IntroCave:
            playlistController.ChangePlaylist(introCavePlaylistName, true);
            break;

        case MusicZone.HubCave:
            playlistController.ChangePlaylist(hubCavePlaylistName, true);
            break;

        case MusicZone.VoidRealm:
            playlistController.ChangePlaylist(voidRealmPlaylistName, true);
            break;

        case MusicZone.NorthKeyCave:
            playlistController.ChangePlaylist(NorthKeyCavePlaylistName, true);
            break;

        case MusicZone.EastKeyCave:
            playlistController.ChangePlaylist(EastKeyCavePlaylistName, true);
            break;

        case MusicZone.RiftCave:
            playlistController.ChangePlaylist(RiftCavePlaylistName, true);
            break;

        case MusicZone.FoxBearCave:
            playlistController.ChangePlaylist(FoxBearCavePlaylistName, true);
            break;

        case MusicZone.BearCave:
            playlistController.ChangePlaylist(BearCavePlaylistName, true);
            break;
        }

        // Waits for the library crossfade, then picks the clip for the player's movement and
        // raises the volume.
        while (playlistController.IsCrossFading)
        {
            yield return 0;
        }

        SetSongDueToPlayerState();
        fadeRoutine = timing.RunCoroutineOnInstance(FadeIn());
    }

    /// <summary>
    /// True when the playing playlist is the one mapped to currentMusicZone, meaning the player is
    /// back in the zone whose music is fading out. Zones with no case return false.
    /// </summary>
    private bool IsFadingOutCorrectPlaylist()
    {
        bool IsFadingOutCorrectPlaylist = false;

        switch (currentMusicZone)
        {
        case MusicZone.EastLargeTree:
            if (playlistController.PlaylistName == eastLargeTreePlaylistName)
                IsFadingOutCorrectPlaylist = true;
            break;

        case MusicZone.EastTemple:
            if (playlistController.PlaylistName == eastTemplePlaylistName)
                IsFadingOutCorrectPlaylist = true;
            break;

        case MusicZone.NorthTemple:
            if (playlistController.PlaylistName == northTemplePlaylistName)
                IsFadingOutCorrectPlaylist = true;
            break;

        case MusicZone.Silence:
            if (playlistController.PlaylistName == silencePlaylistName)
                IsFadingOutCorrectPlaylist = true;
            break;

        case MusicZone.WestSettlement:
            if (playlistController.PlaylistName == westSettlementPlaylistName)
                IsFadingOutCorrectPlaylist = true;
            break;

        case MusicZone.WestStatueIsland:
            if (playlistController.PlaylistName == westStatueIslanPlaylistName)
                IsFadingOutCorrectPlaylist = true;
            break;

        case MusicZone.WestTemple:
            if (playlistController.PlaylistName == westTemplePlaylistName)
                IsFadingOutCorrectPlaylist = true;
            break;

        case MusicZone.WestTempleDrone:
            if (playlistController.PlaylistName == westTempleDronePlaylistName)
                IsFadingOutCorrectPlaylist = true;
            break;

        case MusicZone.EastTempleDrone:
            if (playlistController.PlaylistName == eastTempleDronePlaylistName)
                IsFadingOutCorrectPlaylist = true;
            break;

        case MusicZone.NorthTempleDrone:
            if (playlistController.PlaylistName == northTempleDronePlaylistName)
                IsFadingOutCorrectPlaylist = true;
            break;

        case MusicZone.CaveDrone:
            if (playlistController.PlaylistName == caveDronePlaylistName)
                IsFadingOutCorrectPlaylist = true;
            break;

        case MusicZone.IntroCave:
            if (playlistController.PlaylistName == introCavePlaylistName)
                IsFadingOutCorrectPlaylist = true;
            break;

        case MusicZone.HubCave:
            if (playlistController.PlaylistName == hubCavePlaylistName)
                IsFadingOutCorrectPlaylist = true;
            break;

        case MusicZone.VoidRealm:
            if (playlistController.PlaylistName == voidRealmPlaylistName)
                IsFadingOutCorrectPlaylist = true;
            break;

        case MusicZone.NorthKeyCave:
            if (playlistController.PlaylistName == NorthKeyCavePlaylistName)
                IsFadingOutCorrectPlaylist = true;
            break;

        case MusicZone.EastKeyCave:
            if (playlistController.PlaylistName == EastKeyCavePlaylistName)
                IsFadingOutCorrectPlaylist = true;
            break;

        case MusicZone.RiftCave:
            if (playlistController.PlaylistName == RiftCavePlaylistName)
                IsFadingOutCorrectPlaylist = true;
            break;

        case MusicZone.FoxBearCave:
            if (playlistController.PlaylistName == FoxBearCavePlaylistName)
                IsFadingOutCorrectPlaylist = true;
            break;

        case MusicZone.BearCave:
            if (playlistController.PlaylistName == BearCavePlaylistName)
                IsFadingOutCorrectPlaylist = true;
            break;
        }

        return IsFadingOutCorrectPlaylist;
    }

    private void SetSongDueToPlayerState()
    {
        // Does nothing before the controller is set or while no playlist is loaded.
        if (playlistController == null || playlistController.CurrentPlaylist == null) { return; }

        // MusicSettings entries 0, 1 and 2 hold the clips for flying, running and standing still,
        // matching the enum values.
        switch (currentPlayerState)
        {
        case PlayerState.Flying:
            if (playlistController.CurrentPlaylist.MusicSettings[0] != null)
                playlistController.TriggerPlaylistClip(playlistController.CurrentPlaylist.MusicSettings[0].songName);
            break;

        case PlayerState.Running:
            if (playlistController.CurrentPlaylist.MusicSettings[1] != null)
                playlistController.TriggerPlaylistClip(playlistController.CurrentPlaylist.MusicSettings[1].songName);
            break;

        case PlayerState.StandingStill:
            if (playlistController.CurrentPlaylist.MusicSettings[2] != null)
                playlistController.TriggerPlaylistClip(playlistController.CurrentPlaylist.MusicSettings[2].songName);
            break;
        }
    }

    //Fading
    private IEnumerator<float> FadeOut()
    {
        // Marks the fade out, so zone changes only update the target and do not restart the fade.
        currentFadeMode = FadeMode.Out;

        float enterTime = Time.time;
        float timeSinceStart = Time.time - enterTime;
        // Starts partway through when a fade in was interrupted. If FadeIn stopped at 0.3,
        // percentage starts at 0.7, and with fadeOutTime 2 the remaining fade takes 0.6 seconds.
        // After a completed fade in the reference is 1 and the offset is 0.
        float percentage = timeSinceStart / fadeOutTime + ( 1 - fadeInPercentageReference );

        // A zero duration drops straight to minVolume and moves on to the crossfade.
        if (fadeOutTime == 0)
        {
            playlistController._playlistVolume = minVolume;
            playlistController.UpdateMasterVolume();

            fadeRoutine = timing.RunCoroutineOnInstance(Crossfade());
            fadeOutPercentageReference = 1.0f;

            yield break;
        }

        // If the offset already reaches 1, the loop is skipped and the crossfade starts at once.
        while (percentage < 1)
        {
            timeSinceStart = Time.time - enterTime;
            percentage = timeSinceStart / fadeOutTime + ( 1 - fadeInPercentageReference );
            float currentVolume = fadeOutCurve.Evaluate(percentage);

            // Clamping keeps the volume between minVolume and 1 whatever the curve returns.
            playlistController._playlistVolume = Mathf.Clamp(currentVolume, minVolume, 1f);

            playlistController.UpdateMasterVolume();

            // Records progress so an interrupting FadeIn can resume from the mirrored point.
            fadeOutPercentageReference = percentage;

            // Reaching minVolume ends the fade early, even before percentage reaches 1.
            if (currentVolume <= minVolume)
            {
                break;
            }

            // Returning to the original zone mid-fade fades back in without switching playlist.
            // This FadeIn is stored in fadeRoutine.
            if (IsFadingOutCorrectPlaylist())
            {
                fadeRoutine = timing.RunCoroutineOnInstance(FadeIn());
                yield break;
            }

            yield return 0;
        }

        // A finished fade out leaves no offset for the next fade in.
        fadeOutPercentageReference = 1.0f; // reset aswell
        fadeRoutine = timing.RunCoroutineOnInstance(Crossfade());
    }

    private IEnumerator<float> FadeIn()
    {
        // Marks the fade in; a zone change during this stage kills the routine and fades out
        // again.
        currentFadeMode = FadeMode.In;

        float enterTime = Time.time;
        float timeSinceStart = Time.time - enterTime;
        // The offset mirrors FadeOut: a fade out abandoned at 0.4 makes this fade start at 0.6,
        // and after a completed fade out the offset is 0.
        float percentage = timeSinceStart / fadeInTime + ( 1 - fadeOutPercentageReference );

        // A zero duration jumps to full volume and ends the chain.
        if (fadeInTime == 0)
        {
            playlistController._playlistVolume = 1f;

            playlistController.UpdateMasterVolume();

            fadeInPercentageReference = 1.0f;
            currentFadeMode = FadeMode.None;

            yield break;
        }

        while (percentage < 1)
        {
            timeSinceStart = Time.time - enterTime;
            percentage = timeSinceStart / fadeInTime + ( 1 - fadeOutPercentageReference );
            float currentVolume = fadeInCurve.Evaluate(percentage);

            playlistController._playlistVolume = Mathf.Clamp(currentVolume, minVolume, 1f);

            playlistController.UpdateMasterVolume();

            // Records progress for any FadeOut that interrupts this one.
            fadeInPercentageReference = percentage;

            yield return 0;
        }

        // A completed fade in leaves no offset and returns the handler to idle, so the next zone
        // change starts a fresh chain.
        fadeInPercentageReference = 1.0f;
        currentFadeMode = FadeMode.None;
    }
}
