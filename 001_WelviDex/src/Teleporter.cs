/*
 * Moves the game between scenes: it fades the screen and three audio mixer groups out, loads an
 * intermediate loading screen, then a bootstrap scene once per session, then the target level, and
 * finally places the player and fades back in. The public LoadLevel overloads choose spawn mode,
 * where the target is the level of the point given to SetSpawnPoint, or explicit mode, where the
 * target is a named scene. Every loaded scene returns through the sceneLoaded callback, which
 * dispatches on the scene name to continue the chain, tear down the previous scene object by
 * object and merge a placeholder scene. The flags isLoading, isTransitioning and isBootstrapped,
 * together with mode, spawn and explicitLevelName, carry state between these coroutines. Until
 * Initialize completes, scene names are loaded as plain names instead of asset bundle paths.
 */
#define TELEPORTER
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using MovementEffects;

using Builder.AssetBundles;

using WelviDex;
using WelviDex.Promises;
using WelviDex.Extensions;

using Logger = WelviDex.Logger.Logger;

/// <summary>
/// One instance holds the loading state, while the current and last level names are static so they
/// can be read without it.
/// </summary>
[SingletonName("__Teleporter")]
public class Teleporter : Singleton<Teleporter>
{
    /// <summary>
    /// Snapshot the mixer transitions to as soon as a spawn-mode load targets the overworld.
    /// </summary>
    private const string DEFAULT_MIXER_SNAPSHOT = "Standard";

    /// <summary>
    /// Mixer whose exposed volume parameters are faded out before each load and back in afterwards;
    /// when it is not assigned, all audio fading is skipped.
    /// </summary>
    [SerializeField]
    private AudioMixer mixer;
    /// <summary>
    /// Exposed parameter names on the mixer; if GetFloat cannot read a name, that group is not
    /// faded out.
    /// </summary>
    [SerializeField]
    private string sfxVolumeParam;
    [SerializeField]
    private string musicVolumeParam;
    [SerializeField]
    private string ambienceVolumeParam;
    /// <summary>
    /// Per-scene extras, matched by exact SceneName in GetSceneData, whose shader variants are
    /// warmed up before the target level is loaded.
    /// </summary>
    [SerializeField]
    private SceneData[] sceneData;

    /// <summary>
    /// Chooses where the target scene name comes from: Explicit reads explicitLevelName, Spawn
    /// reads spawn.Level.
    /// </summary>
    private enum Mode
    {
        Explicit,
        Spawn
    }

    // ============================================== //

    public event Action                         OnRespawn;
    /// <summary>
    /// Raised with the target level name when a spawn-mode load begins.
    /// </summary>
    public event Action<string>                 OnStartedLoadingLevel;
    /// <summary>
    /// Raised for every handled scene, loading and bootstrap scenes included, before any
    /// name-specific handling.
    /// </summary>
    public event Action<Scene>                  OnLevelWasLoadedRaw;
    /// <summary>
    /// For ordinary levels the order is OnLevelLoaded, then OnPlayerWasPlaced (only when a player
    /// exists), then OnAfterLevelLoaded.
    /// </summary>
    public event Action<Scene>                  OnLevelLoaded;
    public event Action<Scene>                  OnAfterLevelLoaded;
    public event Action<Scene>                  OnPlayerWasPlaced;
    
    // ============================================== //

	private SpawnPoint      spawn;
    /// <summary>
    /// Cache for the Data getter; it is filled on first access.
    /// </summary>
    private TeleporterData	data;

    /// <summary>
    /// Spawn is the default, so a loading screen handled before any LoadLevel call reads
    /// spawn.Level.
    /// </summary>
    private Mode     mode                     = Mode.Spawn;
    /// <summary>
    /// Checked after the loading screen is hidden; when false, the player stays frozen after a
    /// load.
    /// </summary>
    private bool     unfreezePlayerOnLoad     = true;
    private Timing   timing;
    private string   explicitLevelName;
    /// <summary>
    /// Screen fade duration in seconds; zero or less skips every screen fade, though audio still
    /// fades over AudioFadeTime.
    /// </summary>
    private float    fadeOutLength;
	/// <summary>
	/// Becomes true when the bootstrap scene has loaded and false again after cleanup or credits,
	/// so each new session runs the bootstrap once.
	/// </summary>
	private bool     isBootstrapped			= false;
	private bool     isTransitioning		    = false;
	/// <summary>
	/// Set by every load coroutine and cleared when the final scene is handled; both LoadLevel
	/// overloads refuse to start while it is true.
	/// </summary>
	private bool     isLoading				= false;
    /// <summary>
    /// Empty scene that LoadLevelAsync creates and makes active while the target activates; the
    /// additive handler later merges it into the loaded scene. It stays invalid until the first
    /// LoadLevelAsync.
    /// </summary>
    private Scene    mergerScene;

    private static Scene   currentScene;
    private static string  currentLevelName;
    private static string  lastLevelName;
    /// <summary>
    /// Starts empty so GetSceneNameToLoad returns plain names until Initialize has filled it.
    /// </summary>
    private string[] assetBundleNames = new string[0];

    /// <summary>
    /// Operation of the most recent LoadLevelAsync; SetLoadable wraps it for the loading screen's
    /// progress.
    /// </summary>
    public AsyncOperation loadOperation;

	/// <summary>
	/// The asset is loaded lazily from Resources at "Teleporter/TeleporterData". AllRespawns reads
	/// it through this getter.
	/// </summary>
	public TeleporterData Data
	{
		get
		{
			// If Resources.Load returns null, the field stays null and the next access tries to
			// load again.
			if (this.data == null)
			{
				var prefabName = Path.GetFileName("Resources/Teleporter") + "/" + Path.GetFileNameWithoutExtension("Assets/Resources/Teleporter/TeleporterData.asset");
				this.data = Resources.Load<TeleporterData>( prefabName );
			}

			return this.data;
		}
	}

    public static string CurrentLevel
    {
        get { return currentLevelName; }
        private set
        {
            // The old name moves to LastLevel only on a real change; for example going from
            // "mainmenu" to "overworld" sets LastLevel to "mainmenu", while setting "overworld"
            // again leaves it alone.
            if (value != currentLevelName)
            {
                LastLevel = CurrentLevel;
                currentLevelName = value;
            }
        }
    }

    public static string LastLevel
    {
        get { return lastLevelName; }
        private set { lastLevelName = value; }
    }

    public bool UnfreezePlayerOnLoad
    {
        get { return unfreezePlayerOnLoad; }
        set { unfreezePlayerOnLoad = value; }
    }

	public bool IsLoading
	{
		get { return (this.isLoading); }
	}

	public bool IsTransitioning
	{
		get { return (this.isTransitioning); }
	}

    /// <summary>
    /// Audio fades last at least one second: a fadeOut of 0.5 gives 1, a fadeOut of 2.25 gives
    /// 2.25.
    /// </summary>
    public float AudioFadeTime
    {
        get { return Mathf.Max(this.fadeOutLength, 1f); }
    }

	/// <summary>
	/// Returns the live list, so changes to it or to its points also affect lookups and unlocks.
	/// </summary>
	public List<SpawnPoint> AllRespawns()
	{
		return this.Data.respawnPoints;
	}

    // ============================================== //

    #region Bootstrap

    protected override void Awake()
    {
        base.Awake();

        // Every coroutine in this class runs on this Timing component, so they stop with this
        // object.
        timing = this.GetOrAddComponent<Timing>();

        // Matches the default fade length of the LoadLevel overloads.
        fadeOutLength       = 2.25f;
        // CurrentLevel is assigned through its setter, so LastLevel picks up whatever name was
        // stored in the static field before.
        CurrentLevel        = SceneManager.GetActiveScene().name;
        currentScene        = SceneManager.GetActiveScene();

        // Removed again in OnDestroy so a destroyed instance gets no callbacks.
        SceneManager.sceneLoaded += OnSceneWasLoaded;
    }

	protected override void OnDestroy ()
	{
        SceneManager.sceneLoaded -= OnSceneWasLoaded;

		base.OnDestroy ();
	}

    #endregion

    /// <summary>
    /// Loads the "scenes" bundle and stores all of its scene paths; the promise resolves only after
    /// the paths are stored.
    /// </summary>
    public IPromise Initialize()
    {
        return AssetBundleManager
            .LoadAssetBundle("scenes", false)
            .Then(b =>
                  {
                      assetBundleNames = b.Bundle.GetAllScenePaths();

                      return Promise.Resolved();
                  });
    }

	/// <summary>
	/// InternalLoadLevel reads spawn.Level, so a spawn point has to be set before the parameterless
	/// LoadLevel is called.
	/// </summary>
	public void SetSpawnPoint(SpawnPoint point)
	{
		this.spawn = point;
	}

	/// <summary>
	/// Unknown identifiers and locked points both give false.
	/// </summary>
	public bool RespawnPointIsUnlocked(string identifier)
	{
		SpawnPoint point;
		if (this.FindRespawnPoint(identifier, out point))
			return point.Available;
        
		return false;
	}

    /// <summary>
    /// True only when this call unlocks the point; an unknown identifier or an already unlocked
    /// point gives false.
    /// </summary>
    public bool UnlockRespawnPoint(string identifier)
    {
        SpawnPoint point;
        if (FindRespawnPoint(identifier, out point))
        {
            if (point.Available)
                return false;
            else
            {
                point.Available = true;
                return true;
            }
        }
        
        return false;
    }

    /// <summary>
    /// Compares identifiers ignoring case and returns the first match in list order.
    /// </summary>
    bool FindRespawnPoint(string identifier, out SpawnPoint point)
    {
        point = null;
        for (int i = 0; i < Data.respawnPoints.Count; i++)
        {
            var rp = Data.respawnPoints[i];
            if (rp.Identifier.Equals(identifier, StringComparison.OrdinalIgnoreCase))
            {
                point = rp;
                return true;
            }
        }
		return false;
    }

	/// <summary>
	/// Searches the start points, not the respawn points, with a case-sensitive exact match,
	/// skipping null entries.
	/// </summary>
	public SpawnPoint GetSpawnPointFromName(string name)
	{
		for (int i = 0; i < this.Data.startPoints.Count; i++)
		{
			var p = this.Data.startPoints[i];
			if (p == null)
				continue;

			if (p.Identifier == name)
				return p;
		}

		return null;
	}

	/// <summary>
	/// Out-of-range indices, negative ones included, return null instead of throwing.
	/// </summary>
	public SpawnPoint GetSpawnPointFromIndex(int index)
	{
		if (index < 0 || index >= this.Data.startPoints.Count)
			return null;

		return this.Data.startPoints[index];
	}

	/// <summary>
	/// Produces one line per start point, such as "INDEX: 0, ID: a, LEVEL: overworld"; when Data is
	/// missing, the array is empty.
	/// </summary>
	public string[] GetSpawnInfo()
	{
		int l = this.Data ? this.Data.startPoints.Count : 0;

		string[] lines = new string[l];
		for (int i = 0; i < l; ++i)
			lines[i] = "INDEX: " + i + ", ID: " + this.Data.startPoints[i].Identifier + ", LEVEL: " + this.Data.startPoints[i].Level;

		return lines;
	}

    /// <summary>
    /// Locked points are skipped only when onlyAvailable is true. With no candidate, closest stays
    /// null and is returned without logging.
    /// </summary>
    public SpawnPoint ClosestRespawn(Vector3 origin, bool onlyAvailable = true)
    {
        // The comparison is strict, so of two points at equal distance the earlier one in the list
        // wins.
        SpawnPoint closest = null;
        float distance = float.MaxValue;
        for (int i = 0; i < Data.respawnPoints.Count; i++)
        {
            var rp = Data.respawnPoints[i];
            if (onlyAvailable && !rp.Available)
                continue;

            var checkDistance = Vector3.Distance(origin, rp.Position);
            if (checkDistance < distance)
            {
                distance = checkDistance;
                closest = rp;
            }
        }
        if (closest != null)
            Logger.Log("Closest respawn is " + closest.Identifier + " with a distance of " + distance + " units.");
        return closest;
    }

    public void RaiseOnRespawn()
    {
        if (this.OnRespawn != null)
            this.OnRespawn();
    }

	#region Level Loading

	/// <summary>
	/// Unlike the named overload, this one marks the transition as started before loading.
	/// </summary>
	public void LoadLevel(bool forceFadeOut = false, float fadeOut = 2.25f)
	{
		if (IsLoading)
		{
			Logger.Log("Tried to load level, but we're already loading.");
			return;
		}

        Logger.Log("Loading level!  Current Level: " + CurrentLevel + " fadeOut: " + fadeOut);
 		this.isTransitioning	= true;
        this.fadeOutLength      = fadeOut;

        InternalLoadLevel(forceFadeOut);
	}

    public void LoadLevel(string name, bool forceFadeOut = false, float fadeOut = 2.25f)
    {
        if (IsLoading)
        {
            Logger.Log("Tried to load level by name, but we're already loading.");
            return;
        }

        Logger.Log("Loading level by name! Current Level: " + CurrentLevel + ". Next: " + name + ".");
        this.fadeOutLength = fadeOut;
        
        InternalLoadLevel(name, forceFadeOut);

    }

    /// <summary>
    /// Spawn-mode load: audio fades out, the overworld gets its snapshot at once, listeners learn
    /// the target level, and DoLoadLevel begins the loading-screen chain.
    /// </summary>
    private void InternalLoadLevel(bool forceFadeOut = false)
    {
        mode = Mode.Spawn;
       

        FadeOutMixersIfNeeded();

        // Set the overworld mixer ASAP when loading into it since we know the AudioMixerManager is not dependent on loading sounds
        if (spawn.Level == "overworld" && mixer != null)
        {
            mixer.TransitionToSnapshot(DEFAULT_MIXER_SNAPSHOT, AudioFadeTime);
        }
        
        RaiseOnStartedLoadingLevel(spawn.Level);
        timing.RunCoroutineOnInstance(DoLoadLevel(forceFadeOut));
    }

    /// <summary>
    /// Menu, splash, cleanup and credits have their own load coroutines; any other name is stored
    /// in explicitLevelName so the loading-screen handler loads it after the loading screen.
    /// </summary>
    private void InternalLoadLevel(string name, bool forceFadeOut = false)
    {
        mode = Mode.Explicit;
        FadeOutMixersIfNeeded();
        switch (name)
        {
            case "mainmenu":
                explicitLevelName = name;
                timing.RunCoroutineOnInstance(DoLoadMainMenu(forceFadeOut));
                break;
            case "splashScreen":
                explicitLevelName = name;
                timing.RunCoroutineOnInstance(DoLoadSplashScreen(forceFadeOut));
                break;
            case "cleanup":
                explicitLevelName = name;
                timing.RunCoroutineOnInstance(DoLoadCleanup(forceFadeOut));
                break;
            // The credits case leaves explicitLevelName unchanged.
            case "credits":
                timing.RunCoroutineOnInstance(DoLoadCredits(forceFadeOut));
                break;
            default:
                if (!isLoading)
                {
                    explicitLevelName = name;
                    timing.RunCoroutineOnInstance(DoLoadLevel(forceFadeOut));
                }
                else
                {
                    if (!isBootstrapped)
                    {
                        explicitLevelName = name;
                        timing.RunCoroutineOnInstance(DoLoadBootstrap(forceFadeOut));
                    }
                    else
                    {
                        RaiseOnStartedLoadingLevel(explicitLevelName);
                        timing.RunCoroutineOnInstance(DoLoadLevel(forceFadeOut));
                    }
                }
                break;
        }
    }
    #endregion

    /// <summary>
    /// For each mixer group that is not already at the silent linear level 0.0001, this starts a
    /// fade down to it over 90 percent of AudioFadeTime; with the default 2.25 that is 2.025
    /// seconds, so audio ends before the 2.25-second screen fade does.
    /// </summary>
    private void FadeOutMixersIfNeeded()
    {
        if (mixer)
        {
            float initial;
            if (mixer.GetFloat(sfxVolumeParam, out initial))
            {
                // convert initial from decibel to linear
                var amp = AudioUtility.DecibelToLinear(initial);
                if (!Mathf.Approximately(amp, 0.0001f))
                {
                    timing.RunCoroutineOnInstance(AudioRoutines.FadeAudioMixerVolume(mixer, sfxVolumeParam, 1f, 0.0001f, AudioFadeTime * 0.9f));
                }
            }
            if (mixer.GetFloat(musicVolumeParam, out initial))
            {
                // convert initial from decibel to linear
                var amp = AudioUtility.DecibelToLinear(initial);
                if (!Mathf.Approximately(amp, 0.0001f))
                { 
                    timing.RunCoroutineOnInstance(AudioRoutines.FadeAudioMixerVolume(mixer, musicVolumeParam, 1f, 0.0001f, AudioFadeTime * 0.9f));
                }
            }
            if (mixer.GetFloat(ambienceVolumeParam, out initial))
            {
                // convert initial from decibel to linear
                var amp = AudioUtility.DecibelToLinear(initial);
                if (!Mathf.Approximately(amp, 0.0001f))
                {
                    timing.RunCoroutineOnInstance(AudioRoutines.FadeAudioMixerVolume(mixer, ambienceVolumeParam, 1f, 0.0001f, AudioFadeTime * 0.9f));
                } 
            }
        }
    }


    #region Coroutines

    /// <summary>
    /// Loads the menu scene directly without the loading screen; LoadLevelAsyncByName loads
    /// additively, so the additive handler finishes this load.
    /// </summary>
    private IEnumerator<float> DoLoadMainMenu(bool forceFadeOut)
    {
        isLoading = true;
        var name = GetSceneNameToLoad("mainmenu");
        LoadLevelAsyncByName(name);
        yield return 0;
    }

    private IEnumerator<float> DoLoadSplashScreen(bool forceFadeOut)
    {
        isLoading = true;
        var name = GetSceneNameToLoad("splashScreen");
        LoadLevelAsyncByName(name);
        yield return 0;
    }

    /// <summary>
    /// Stops camera and player and fades to black before loading the cleanup scene, whose additive
    /// handler ends the session.
    /// </summary>
    private IEnumerator<float> DoLoadCleanup(bool forceFadeOut)
    {
        isLoading = true;
        Singleton<CameraController>.Instance.enabled = false;
        Player.Instance.Freeze();

        // Fade out
        if (forceFadeOut || !ScreenFade.MainFadeIsFaded())
        {
            if (fadeOutLength > 0)
            {
                Graphic fadeGraphic = ScreenFade.FadeAlpha(0, 1, fadeOutLength, Color.black).Graphic;
                yield return timing.RunAndWaitUntilDone(WaitForAlphaFade(fadeGraphic, 1));
            }
        }

       
        var name = GetSceneNameToLoad("cleanup");
        // LoadLevelAsync resolves the name again; a resolved path does not contain itself plus
        // ".unity", so it passes through unchanged.
        yield return timing.RunAndWaitUntilDone( LoadLevelAsync(name, false) );

        yield return 0;
    }

    /// <summary>
    /// Loads credits without any screen fade, after stopping the camera and the player.
    /// </summary>
    private IEnumerator<float> DoLoadCredits(bool forceFadeOut)
    {
        isLoading = true;
        Singleton<CameraController>.Instance.enabled = false;
        Player.Instance.Freeze();

        var name = GetSceneNameToLoad("credits");
        LoadLevelAsyncByName(name);

        yield return 0;
    }

    /// <summary>
    /// The fade is skipped when the screen is already black, for example when the loading screen
    /// starts the bootstrap with forceFadeOut false after DoLoadLevel has already faded.
    /// </summary>
    private IEnumerator<float> DoLoadBootstrap(bool forceFadeOut)
    {
        isLoading = true;

        // Fade out
        if (forceFadeOut || !ScreenFade.MainFadeIsFaded())
        {
            if (fadeOutLength > 0)
            {
                Graphic graphic = ScreenFade.FadeAlpha(0, 1, fadeOutLength, Color.black).Graphic;
                yield return timing.RunAndWaitUntilDone( WaitForAlphaFade(graphic, 1) );
            }
        }

        var name = GetSceneNameToLoad("gameBootstrap");
        LoadLevelAsyncByName(name);

        yield return 0;
    }

    /// <summary>
    /// First step of a normal level change: fade to black, freeze the player, return pooled
    /// objects, then load the loading screen, whose handler continues the chain.
    /// </summary>
    private IEnumerator<float> DoLoadLevel(bool forceFadeOut)
    {
        isLoading = true;

        // Fade out
        if (forceFadeOut || !ScreenFade.MainFadeIsFaded())
        {
            if (fadeOutLength > 0)
            {
                Graphic fadeGraphic = ScreenFade.FadeAlpha(0, 1, fadeOutLength, Color.black).Graphic;
                yield return timing.RunAndWaitUntilDone(WaitForAlphaFade(fadeGraphic, 1));
            }
        }

        // Cleanup
        var player = Player.Instance;
        if(player != null)
        {
            player.Freeze();
            // Turned back on in HideLoadingScreenAndFadeOut once the player has been placed.
            player.SpawnEffects = false;
        }

        ObjectPool.Instance.ReclaimAll();

        // One frame passes between reclaiming pooled objects and resetting the loadable.
        yield return 0;

        // Reset static data used in loading (BE SURE TO CREATE A NEW ONE FOR FUTURE SCREENS)
        Loading.CurrentLoadable = new DefaultLoadable();
        
        // Bring in some loading screen action
        var name = GetSceneNameToLoad( "loadingScreen" );
        LoadLevelAsyncByName(name);
    }

    /// <summary>
    /// Every load call in this class passes no mode and so loads additively; the Single branch only
    /// sees scenes loaded in Single mode.
    /// </summary>
    private void OnSceneWasLoaded(Scene scene, LoadSceneMode loadSceneMode)
    {
        if (loadSceneMode == LoadSceneMode.Single)
        {
            RaiseOnLevelWasLoadedRaw(scene);
            
            timing.RunCoroutineOnInstance( HandleLeveWasLoaded(scene) );
        }
        else if (loadSceneMode == LoadSceneMode.Additive)
        {
            // Sector and cinematic scenes are loaded alongside a level, not as transitions, so
            // they neither become active nor enter the dispatch.
            if (!ShouldHandleLevelLoadedAdditive(scene.name))
                return;
            
            // Made active before the handler runs, so objects the handler or the listeners create
            // go into the new scene.
            SceneManager.SetActiveScene(scene);
            RaiseOnLevelWasLoadedRaw(scene);
            timing.RunCoroutineOnInstance(HandleLevelWasLoadedAdditive(scene));
        }
    }

    private bool ShouldHandleLevelLoadedAdditive(string sceneName)
    {
        if (sceneName.Contains("SECTR") || sceneName.Contains("voidCinematic"))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// The overworld reports progress through its world pieces; any other target apart from the
    /// loading screen wraps loadOperation, so this has to run after loadOperation is assigned.
    /// </summary>
    private void SetLoadable(string nextSceneName)
    {
        if (nextSceneName == "overworld")
        {
            Loading.CurrentLoadable = new WorldPieceLoadable();
        }
        else if (nextSceneName != "loadingScreen")
        {
            Loading.CurrentLoadable = new SceneLoadable(loadOperation);   
        }
    }

    /// <summary>
    /// Single-mode counterpart of HandleLevelWasLoadedAdditive: it dispatches on the scene name in
    /// the same way but unloads nothing itself, since a Single load already replaced the previous
    /// scenes.
    /// </summary>
    private IEnumerator<float> HandleLeveWasLoaded(Scene scene)
    {
        Logger.Log("Level [" + scene.name + "] loaded");

        Player player;

        switch (scene.name)
        {
            case "preload":
                CurrentLevel = scene.name;
                yield break;

            case "splashScreen":
                isLoading = false;
                CurrentLevel = scene.name;
                yield break;

            case "loadingScreen":
                // On the first load of a session the bootstrap scene comes first; its handler then
                // loads the real target.
                if (!isBootstrapped)
                {
                    timing.RunCoroutineOnInstance(DoLoadBootstrap(false));
                    yield break;
                }
                else
                {
                    var unloadOp = Resources.UnloadUnusedAssets();
                    // Unused assets are released before the target starts loading, while only the
                    // loading screen is up.
                    while (!unloadOp.isDone)
                        yield return 0f;

                    string sceneName = string.Empty;
                    if (mode == Mode.Explicit)
                        sceneName = explicitLevelName;
                    else if (mode == Mode.Spawn)
                        sceneName = spawn.Level;

                    var sceneData = GetSceneData(sceneName);

                    if(sceneData != null)
                    {
                        LoadSceneData(sceneData);
                    }
                    timing.RunCoroutineOnInstance(LoadLevelAsync(sceneName, true));
                }
                yield break;

            case "gameBootstrap":
                // gameBootstrap has completed
                // Time to start loading final onLoaded before we fade out the loading scene
                yield return 0f;
                // Set before the target loads, so later loading screens go straight to the target.
                isBootstrapped = true;
                player = Player.Instance;
                if (player != null)
                    player.Freeze();

                string name = string.Empty;
                if (mode == Mode.Explicit)
                    name = explicitLevelName;
                else if (mode == Mode.Spawn)
                    name = spawn.Level;

                var scd = GetSceneData(name);

                if (scd != null)
                {
                    LoadSceneData(scd);
                }

                timing.RunCoroutineOnInstance(LoadLevelAsync(name, true));
                yield break;

            // Ends a load at the menu: all flags are cleared, time runs normally, the screen fades
            // in and the mixers fade back up.
            case "mainmenu":
                isLoading       = false;
                isTransitioning = false;
                Time.timeScale  = 1f;
                CurrentLevel    = scene.name;
                currentScene    = scene;

                yield return 0f;

                if (ScreenFade.MainFadeIsFaded() && fadeOutLength > 0)
                {
                    yield return 0f;
                    ScreenFade.FadeAlpha(1f, 0f, fadeOutLength);
                }

                if (mixer != null)
                {
                    timing.RunCoroutineOnInstance(DeferredFadeInMixers());
                }

                yield break;

            case "cleanup":
                isLoading       = false;
                isTransitioning = false;
                // Clearing isBootstrapped makes the next session's first load run the bootstrap
                // again.
                isBootstrapped  = false;

                if (ScreenFade.MainFadeIsFaded() && fadeOutLength > 0)
                {
                    ScreenFade.FadeAlpha(1f, 0f, fadeOutLength, Color.black);
                }

                Game.RaiseOnSessionEnded();
                yield break;

            case "credits":
                isLoading       = false;
                isTransitioning = false;
                isBootstrapped  = false;
                yield break;
        }

        Logger.Log("Handle Default Scene Loaded.");

        CurrentLevel = scene.name;

        player = Player.Instance;

        RaiseOnLevelLoaded(scene);

        yield return 0f;

        // Spawn placement is used only if the loaded scene is the spawn point's level; any other
        // level keeps the player where it is.
        if (spawn != null && scene.name == spawn.Level)
        {
            Logger.Log(string.Format("[{0}] {1}", Time.time, "Loading according to spawn point plan."));
            yield return timing.RunAndWaitUntilDone( Handle(player, scene, Mode.Spawn) );
        }
        else
        {
            Logger.Log(string.Format("[{0}] {1}", Time.time, "Loading according to explicit plan."));
            yield return timing.RunAndWaitUntilDone(Handle(player, scene, Mode.Explicit));
        }

        Logger.Log("Finished level loading procedure.");

        RaiseOnAfterLevelLoaded(scene);
    }

    /// <summary>
    /// Unloads the "voidCinematic1" scene if it is still loaded; GetSceneByName gives an unloaded
    /// scene when none exists, so nothing happens in that case.
    /// </summary>
    private IEnumerator<float> CleanUpEdgeCases()
    {
        // Destroy any leftover cinematic scenes ( if any )
        Scene voidCinematicInterrogate = SceneManager.GetSceneByName("voidCinematic1");
        if (voidCinematicInterrogate.isLoaded)
        {
            yield return timing.RunAndWaitUntilDone(DestroyScene(voidCinematicInterrogate));
        }
        yield return 0;
        
    }

    /// <summary>
    /// Each scene that arrives here replaces currentScene through DestroyAndReplaceCurrentScene, so
    /// at most one transition scene stays loaded besides sector scenes and the placeholder.
    /// </summary>
    private IEnumerator<float> HandleLevelWasLoadedAdditive(Scene scene)
    {
        Logger.Log("Level [" + scene.name + "] loaded");

        Player player;

        switch (scene.name)
        {
            case "preload":
                CurrentLevel = scene.name;
                yield return timing.RunAndWaitUntilDone(DestroyAndReplaceCurrentScene(scene));
                yield break;

            case "splashScreen":
                isLoading = false;
                CurrentLevel = scene.name;
                yield return timing.RunAndWaitUntilDone(DestroyAndReplaceCurrentScene(scene));
                yield break;

            case "loadingScreen":
                // Destroy leftover scenes
                yield return timing.RunAndWaitUntilDone(CleanUpEdgeCases());
                
                if (!isBootstrapped)
                {
                    // The previous level is torn down before the bootstrap loads, so the loading
                    // screen is the only scene left for it.
                    yield return timing.RunAndWaitUntilDone(DestroyAndReplaceCurrentScene(scene));
                    timing.RunCoroutineOnInstance(DoLoadBootstrap(false));
                    yield break;
                }
                else
                {
                    //Unload unused assets
                    var unloadOp = Resources.UnloadUnusedAssets();
                    while (!unloadOp.isDone)
                        yield return 0f;

                    string sceneName = string.Empty;
                    if (mode == Mode.Explicit)
                        sceneName = explicitLevelName;
                    else if (mode == Mode.Spawn)
                        sceneName = spawn.Level;

                    var sceneData = GetSceneData(sceneName);
                    if (sceneData != null)
                    {
                        LoadSceneData(sceneData);
                    }
                    yield return timing.RunAndWaitUntilDone(DestroyAndReplaceCurrentScene(scene));
                    // Activation is held back inside LoadLevelAsync until the placeholder scene
                    // exists.
                    timing.RunCoroutineOnInstance(LoadLevelAsync(sceneName, false));
                }
                yield break;

            case "gameBootstrap":
                // gameBootstrap has completed
                // Time to start loading final onLoaded before we fade out the loading scene
                yield return 0f;
                isBootstrapped = true;
                player = Player.Instance;
                if (player != null)
                    player.Freeze();

                string name = string.Empty;
                if (mode == Mode.Explicit)
                    name = explicitLevelName;
                else if (mode == Mode.Spawn)
                    name = spawn.Level;

                var scd = GetSceneData(name);

                if (scd != null)
                {
                    LoadSceneData(scd);
                }

                // The bootstrap scene never becomes currentScene, so it is unloaded here by name;
                // the loading screen stays current until the target level's own callback replaces
                // it.
                string gamebootstrapName = "gameBootstrap";
                Scene gbScene = SceneManager.GetSceneByName(gamebootstrapName);
                yield return timing.RunAndWaitUntilDone( DestroyScene(gbScene) );

                yield return timing.RunAndWaitUntilDone( LoadLevelAsync(name, false) );
                yield break;

            case "mainmenu":
                CurrentLevel = scene.name;
                yield return timing.RunAndWaitUntilDone(DestroyAndReplaceCurrentScene(scene));

                isLoading = false;
                isTransitioning = false;
                Time.timeScale = 1f;

                yield return 0f;

                if (ScreenFade.MainFadeIsFaded() && fadeOutLength > 0)
                {
                    yield return 0f;
                    ScreenFade.FadeAlpha(1f, 0f, fadeOutLength);
                }

                if (mixer != null)
                {
                    timing.RunCoroutineOnInstance(DeferredFadeInMixers());
                }

                yield break;

            // Cleanup scene flow: show its screen, tear down the previous scene while a progress
            // bar creeps up, merge the placeholder, end the session, clean up, then load the main
            // menu.
            case "cleanup":
                Time.timeScale = 1f;

                if (ScreenFade.MainFadeIsFaded() && fadeOutLength > 0)
                {
                    ScreenFade.FadeAlpha(1f, 0f, fadeOutLength, Color.black);
                }

                CleanUpScreen cleanUpScreen = this.FindCleanUpScreen(scene);
                cleanUpScreen.FadeIn();
                yield return 1f;

                // Runs as a Unity coroutine at 0.05 per unscaled second, so reaching the 0.9 cap
                // takes 18 seconds; it is stopped as soon as the old scene is gone.
                Coroutine fakeLoading = StartCoroutine(this.AddToCleanUpLoadingBar(cleanUpScreen, 0.9f));
                
                yield return timing.RunAndWaitUntilDone(DestroyAndReplaceCurrentScene(scene));
                StopCoroutine(fakeLoading);

                if (mergerScene.IsValid())
                {
                    SceneManager.MergeScenes(mergerScene, scene);
                }


                isLoading = false;
                isTransitioning = false;
                // The flags are cleared before LoadLevel("mainmenu") below, since that call is
                // refused while isLoading is true.
                isBootstrapped = false;

                yield return 0f;

                Game.RaiseOnSessionEnded();

                CleanUtility.Clean(new List<string>(), new List<string>());
                cleanUpScreen.SetProgress(1f);
                cleanUpScreen.FadeOut();
                yield return 2f;

                Teleporter.Instance.LoadLevel("mainmenu");

                yield break;

            case "credits":
                yield return timing.RunAndWaitUntilDone(DestroyAndReplaceCurrentScene(scene));
                isLoading       = false;
                isTransitioning = false;
                isBootstrapped  = false;
                yield break;
        }

        // Ordinary level: the loading screen, the current scene at this point, is torn down, then
        // the placeholder scene is merged into the level and removed.
        yield return timing.RunAndWaitUntilDone(DestroyAndReplaceCurrentScene(scene));

        if (mergerScene.IsValid())
        {
            SceneManager.MergeScenes(mergerScene, scene);
        }

        Logger.Log("Handle Default Scene Loaded.");

        CurrentLevel = scene.name;

        // Reaching a new level while the transform part of the tutorial is running or completed
        // finishes the whole tutorial.
        if (!Tutorial.IsFinished())
        {
            if (Tutorial.TutorialIs(Tutorial.TutorialPart.Transform, TutorialObjective.ObjectiveStatus.Running) ||
                Tutorial.TutorialIs(Tutorial.TutorialPart.Transform, TutorialObjective.ObjectiveStatus.Completed))
            {
                Singleton<Tutorial>.Instance.Finish();
            }
        }

        player = Player.Instance;

        RaiseOnLevelLoaded(scene);

        yield return 0f;

        if (spawn != null && scene.name == spawn.Level)
        {
            Logger.Log(string.Format("[{0}] {1}", Time.time, "Loading according to spawn point plan."));
            yield return timing.RunAndWaitUntilDone(Handle(player, scene, Mode.Spawn));
        }
        else
        {
            Logger.Log( string.Format("[{0}] {1}", Time.time, "Loading according to explicit plan.") );
            yield return timing.RunAndWaitUntilDone(Handle(player, scene, Mode.Explicit));
        }

        Logger.Log("Finished level loading procedure.");

        RaiseOnAfterLevelLoaded(scene);
    }

    /// <summary>
    /// Tears down the tracked scene first and waits a frame before tracking and activating the new
    /// one, so the new scene is never destroyed as the old one.
    /// </summary>
    private IEnumerator<float> DestroyAndReplaceCurrentScene(Scene newScene)
    {
        if (currentScene.IsValid())
        {
            yield return timing.RunAndWaitUntilDone(DestroyScene(currentScene));
        }
        yield return 0f;
        currentScene = newScene;
        SceneManager.SetActiveScene(newScene);
    }

    /// <summary>
    /// Objects are removed gradually: all roots are deactivated at once, then each child is
    /// destroyed with a frame yield after each Destroy call, then its root, working from the last
    /// root back; the unload is started at the end but not awaited.
    /// </summary>
    IEnumerator<float> DestroyScene(Scene scene)
    {
        // Destroy previous scene, making sure not to destroy the current scene (which should be the same).
        if (scene.IsValid())
        {
            // Sector scenes are loaded separately from the overworld, so they are torn down before
            // it.
            if (scene.name == "overworld")
                yield return timing.RunAndWaitUntilDone(DestroyAllSectors());

            var roots = ListPool<GameObject>.Claim();
            scene.GetRootGameObjects(roots);
            for (int i = 0; i < roots.Count; i++)
            {
                roots[i].SetActive(false);
            }
            yield return 0f;
            while (roots.Count > 0)
            {
                int rootIndex = roots.Count - 1;
                for (int childIndex = 0; childIndex < roots[rootIndex].transform.childCount; childIndex++)
                {
                    var child = roots[rootIndex].transform.GetChild(childIndex).gameObject;
                    Destroy(child);
                    yield return 0f;
                }
                Destroy(roots[rootIndex]);
                roots.RemoveAt(rootIndex);
            }
            ListPool<GameObject>.Release(roots);
            yield return 0f;
            
            SceneManager.UnloadSceneAsync(scene);
        }
    }

    /// <summary>
    ///  This is a hack fix because there is a lurking bug somewhere that I can't identify.
    ///  Basically, there's an extra sector that remains after reclaiming the others.  We
    ///  multiple checks to look for that extra sector, but can't find it and can find no reason
    ///  for it to remain.  Just in case though, we run this method to search for all active scenes
    ///  and destroy any scene that is a sector which SHOULDN'T be there.
    /// </summary>
    IEnumerator<float> DestroyAllSectors()
    {
        // Walks scene indices from last to first and tears down every scene whose name contains
        // "SECTR"; DestroyScene only calls back here for "overworld", so sector scenes do not
        // recurse.
        for (int i = SceneManager.sceneCount - 1; i >= 0; i--)
        {
            var scene = SceneManager.GetSceneAt(i);
            if (scene.name.Contains("SECTR"))
            {
                yield return timing.RunAndWaitUntilDone(DestroyScene(scene));
            }
            yield return 0f;
        }
    }

    /// <summary>
    /// Final step for a level: the loading flags are cleared, the player is placed, and after half
    /// a second the mixers fade in and the loading screen is hidden.
    /// </summary>
    private IEnumerator<float> Handle(Player player, Scene scene, Mode mode)
    {
        yield return 0f;

		isLoading       = false;
		isTransitioning = false;

        if (player != null)
        {
            var position        = Vector3.zero;
            var rotation        = Quaternion.identity;
            bool canTransform   = false;

            // Explicit mode keeps the player's current pose and state permission; Spawn mode takes
            // all three from the spawn point.
            if (mode == Mode.Explicit)
            {
                position            = player.CachedTransform.position;
                rotation            = player.CachedTransform.rotation;
                canTransform        = player.ChangeStateAllowed;
            }
            else if (mode == Mode.Spawn)
            {
                position            = spawn.Position;
                rotation            = spawn.Rotation;
                canTransform        = spawn.PlayerCanTransform;
            }

            yield return timing.RunAndWaitUntilDone( TeleportPlayer(player, position, rotation, canTransform) );

            RaiseOnPlayerWasPlaced(scene);
        }
        
        yield return timing.WaitForSecondsOnInstance(0.5f);
        
        if (mixer != null)
        {
            timing.RunCoroutineOnInstance(DeferredFadeInMixers());
        }

        yield return timing.RunAndWaitUntilDone( HideLoadingScreenAndFadeOut(player) );
    }

    /// <summary>
    /// Waits two frames, then fades all three mixer groups from 0.0001 up to 1 over AudioFadeTime.
    /// </summary>
    private IEnumerator<float> DeferredFadeInMixers()
    {
        yield return 0;
        yield return 0; // just in case

        timing.RunCoroutineOnInstance(AudioRoutines.FadeAudioMixerVolume(mixer, sfxVolumeParam, 0.0001f, 1f, AudioFadeTime));
        timing.RunCoroutineOnInstance(AudioRoutines.FadeAudioMixerVolume(mixer, musicVolumeParam, 0.0001f, 1f, AudioFadeTime));
        timing.RunCoroutineOnInstance(AudioRoutines.FadeAudioMixerVolume(mixer, ambienceVolumeParam, 0.0001f, 1f, AudioFadeTime));
    }

    private IEnumerator<float> TeleportPlayer(Player player, Vector3 position, Quaternion rotation, bool canTransform)
    {
        // Important to check if we can transform before we enable/disable the controllers.

        player.AllowChangeOfState(canTransform);

        // Screen fading is handled by the loading chain, so the respawn sequence runs with its own
        // fades turned off.
        yield return timing.RunAndWaitUntilDone
        (
            TeleporterUtility.RespawnSequence
            (
                player, Timing.Instance,
                position, rotation,
                new TeleporterUtility.RespawnConfiguration
                {
                    FadeIn = false,
                    FadeOut = false,
                    FadeOutColor = Color.black
                }
            )
        );

        player.AllowChangeOfState(canTransform);

        // The transform ability is unlocked once the tutorial, or at least its transform part, is
        // finished.
        if (Tutorial.IsFinished() || Tutorial.FinishedTransformTutorial())
        {
            player.TransformAbility.Unlock();
        }
    }

    private IEnumerator<float> HideLoadingScreenAndFadeOut(Player player)
    {
        // Get rid of laoding screen ASAP after player lands
        yield return timing.RunAndWaitUntilDone( HideLoadingScreen() );

        // We freeze player at the start of loading, so unfreeze the player here
        if (player != null)
        {
            player.SpawnEffects = true;
            if (UnfreezePlayerOnLoad)
            {
                player.Unfreeze();
                player.AllowJump(true);
            }
        }
        Singleton<CameraController>.Instance.TakesInput = true;

        // ! hypotheticaly, this should always be the case here.
        if (ScreenFade.MainFadeIsFaded() && fadeOutLength > 0)
        {
            Graphic graphic = ScreenFade.FadeAlpha(1, 0, fadeOutLength, Color.black).Graphic;
            yield return timing.RunAndWaitUntilDone( WaitForAlphaFade(graphic, 0) );
        }
    }

    /// <summary>
    /// Starts an additive load, waits until it reports 0.9, which is where Unity holds a load whose
    /// activation is off, creates the placeholder scene as the active scene, and one frame later
    /// lets the load activate.
    /// </summary>
    private IEnumerator<float> LoadLevelAsync(string level, bool allowSceneActivation)
    {
        var name = GetSceneNameToLoad(level);

        loadOperation = LoadLevelAsyncByName(name);
        loadOperation.allowSceneActivation = allowSceneActivation;
        SetLoadable(level);

        // With activation allowed from the start, progress passes 0.9 without waiting and the loop
        // ends at once.
        while (loadOperation.progress < 0.9f)
        {
            yield return 0;
        }
        
        mergerScene = SceneManager.CreateScene("Placeholder");
        SceneManager.SetActiveScene(mergerScene);

        yield return 0;

        loadOperation.allowSceneActivation = true;
    }

    /// <summary>
    /// Yields frame by frame while any world piece reports that it is loading.
    /// </summary>
    private IEnumerator<float> WaitForWorldPiecesToLoad()
    {
        while(WorldPiece.IsAnyLoading)
        {
            yield return 0;
        }
    }
    
    /// <summary>
    /// Compares alpha exactly, so it returns only once the fade has set the target value, then
    /// waits one more frame.
    /// </summary>
    private IEnumerator<float> WaitForAlphaFade(Graphic graphic, float targetAlpha)
    {
        while (graphic.color.a != targetAlpha)
        {
            yield return 0;
        }
        yield return 0;
    }

    /// <summary>
    /// Yields frame by frame until the player reports being grounded.
    /// </summary>
    private IEnumerator<float> WaitForPlayerToLand(Player player)
    {
        while (!player.Grounded)
            yield return 0;
    }

    private IEnumerator<float> HideLoadingScreen()
    {
        LoadingScreen ls = LoadingScreen.Current;
        if (ls != null)
        {
            yield return timing.RunAndWaitUntilDone( ls.Hide() );
        }
    }
    
    #endregion

    #region Cleanup

    /// <summary>
    /// Returns the CleanUpScreen found first in root order, or null when no root holds one.
    /// </summary>
    private CleanUpScreen FindCleanUpScreen(Scene scene)
    {
        var roots = scene.GetRootGameObjects().ToList();
        for (int i = 0; i < roots.Count; i++)
        {
            CleanUpScreen screen = roots[i].GetComponentInChildren<CleanUpScreen>();
            if (screen != null)
            {
                return screen;
            }
        }
        return null;
    }

    /// <summary>
    /// Raises the bar by 0.05 per unscaled second until it reaches maxValue, so it keeps moving
    /// even when time is scaled.
    /// </summary>
    private IEnumerator AddToCleanUpLoadingBar(CleanUpScreen screen, float maxValue)
    {
        float value = 0f;
        while (value < maxValue)
        {
            value += 0.05f * Time.unscaledDeltaTime;
            screen.SetProgress(value);
            yield return 0f;
        }
    }
    #endregion

	/// <summary>
	/// First exact name match, or null, which makes the caller skip the warm-up.
	/// </summary>
	private SceneData GetSceneData(string sceneName)
    {
        for (int i = 0; i < sceneData.Length; i++)
        {
            if (sceneData[i].SceneName == sceneName)
            {
                return sceneData[i];
            }
        }
        return null;
    }

    private void LoadSceneData(SceneData sceneData)
    {
        if (sceneData.ShaderVariants != null)
        {
            sceneData.ShaderVariants.WarmUp();
        }
    }

    /// <summary>
    /// Prefers the bundle scene path that contains name plus ".unity", for example a path ending in
    /// "overworld.unity" for "overworld"; the first such path in the list wins, and with no match
    /// the plain name is returned.
    /// </summary>
    private string GetSceneNameToLoad(string name)
    {
        var sceneFileName = name + ".unity";
        for (int i = 0; i < assetBundleNames.Length; i++)
        {
            var bundleName = assetBundleNames[i];
            if (bundleName.Contains(sceneFileName))
            {
                return bundleName;
            }
        }

        return name;
    }

    #region Wrappers

    void LoadLevelByName(string name, LoadSceneMode mode = LoadSceneMode.Single)
	{
		SceneManager.LoadScene(name, mode);
	}

    /// <summary>
    /// Loads additively by default, which every caller here relies on for the additive dispatch and
    /// the scene teardown.
    /// </summary>
    AsyncOperation LoadLevelAsyncByName(string name, LoadSceneMode mode = LoadSceneMode.Additive)
	{
		return SceneManager.LoadSceneAsync(name, mode);
	}

    string GetSceneName()
    {
        return SceneManager.GetActiveScene().name;
    }

    #endregion

    #region Event Raisers

    private void RaiseOnStartedLoadingLevel(string levelName)
    {
        // The delegate is copied first so a listener leaving between the null check and the call
        // cannot make the call fail.
        Action<string> handle = this.OnStartedLoadingLevel;
        if (handle != null)
            handle(levelName);
    }
    
    private void RaiseOnLevelLoaded(Scene scene)
    {
        Action<Scene> handle = OnLevelLoaded;
        if (handle != null)
            handle(scene);
    }

    private void RaiseOnAfterLevelLoaded(Scene scene)
    {
        Action<Scene> handle = OnAfterLevelLoaded;
        if (handle != null)
            handle(scene);
    }

    private void RaiseOnPlayerWasPlaced(Scene scene)
    {
        Action<Scene> handle = OnPlayerWasPlaced;
        if (handle != null)
            handle(scene);
    }

    protected virtual void RaiseOnLevelWasLoadedRaw(Scene scene)
    {
        Action<Scene> handle = OnLevelWasLoadedRaw;
        if (handle != null)
            handle(scene);
    }

    #endregion
}
