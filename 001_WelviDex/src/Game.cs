/*
 * Static game-flow hub. StartNewGame and ContinueGame both start a session, record the mode, and
 * load a level through the Teleporter. A one-shot OnLevelLoaded handler then places the player by
 * that mode and raises OnNewGame or OnContinuedGame. Continue goes through the storage promise,
 * whose OnLoaded picks the saved scene. The rest answers scene questions: whether the active scene
 * is gameplay, whether pausing is allowed, and a promise that resolves once the session is a
 * second old, in a gameplay scene and not loading.
 */
using System;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using WelviDex;
using WelviDex.Logger;
using WelviDex.Promises;
using WelviDex.Storage;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Game
{
    public enum GameMode
    {
        New,
        Continue
    }

    private static GameMode mode;
    /// <summary>
    /// Held from OnLoaded until the level-loaded handler reads it.
    /// </summary>
    private static ISave loadedSave;

    private static IStorage storageService;

    private static Guid sessionId;

    private static bool isInSession;
    private static float sessionStartTime;

    public static event Action OnNewGame;

    public static event Action<ISave> OnContinuedGame;

    public static event Action OnSessionStarted;
    public static event Action OnSessionEnded;

    public static IStorage StorageService
    {
        get
        {
            if (storageService == null)
            {
                storageService = ServiceLocator.Resolve<IStorage>();
            }

            return storageService;
        }
    }

    public static bool SessionStarted { get { return isInSession; } }

    public static Guid SessionId
    {
        get
        {
            // Generated lazily on first read and then kept for the rest of the run.
            if (sessionId == Guid.Empty)
            {
                sessionId = Guid.NewGuid();
            }

            return sessionId;
        }
    }

    public static void StartNewGame()
    {
        RaiseOnSessionStarted();

        mode = GameMode.New;
        // Subscribed before LoadLevel so the load completion is caught. The handler unsubscribes
        // itself, so it fires once per start.
        Singleton<Teleporter>.Instance.OnLevelLoaded += Teleporter_OnLevelLoaded;
        Singleton<Teleporter>.Instance.LoadLevel("IntroCave", true, 2.25f);
    }

    public static IPromise<ISave> ContinueGame()
    {
        RaiseOnSessionStarted();

        mode = GameMode.Continue;
        var promise = StorageService.Load();
        // OnLoaded runs when the load succeeds. The same promise is returned so callers can react
        // to the load too.
        promise.Done(OnLoaded);

        return promise;
    }

    private static void OnLoaded(ISave save)
    {
        loadedSave = save;

        Singleton<Teleporter>.Instance.OnLevelLoaded += Teleporter_OnLevelLoaded;

        Save progress = (loadedSave as Save);

        // A level is loaded only when the save is a Save. Otherwise nothing is loaded and the
        // handler stays subscribed.
        if (progress != null)
        {
            WelviDex.Logger.Logger.Log(progress.ToString());
            Singleton<Teleporter>.Instance.LoadLevel(progress.Scene, true, 2.25f);
        }
    }

    private static void Teleporter_OnLevelLoaded(Scene scene)
    {
        // Unsubscribes first, so later level loads, such as teleports, don't rerun the start
        // logic.
        Singleton<Teleporter>.Instance.OnLevelLoaded -= Teleporter_OnLevelLoaded;

        switch (mode)
        {
            case GameMode.New:
                HandleNewGame(scene);
                break;
            case GameMode.Continue:
                HandleContinuedGame(scene);
                break;
        }
    }

    private static void HandleNewGame(Scene scene)
    {
        var spawnPoint = UnityEngine.Object.FindObjectOfType<SceneSpawnPoint>();
        if (spawnPoint != null)
        {
            // The controller is switched off for the position write and switched back on
            // afterwards.
            Player.Instance.Controller.enabled = false;
            Player.Instance.CachedTransform.position = spawnPoint.transform.position;
            Player.Instance.Controller.enabled = true;
        }

        RaiseOnNewGame();
    }

    private static void HandleContinuedGame(Scene scene)
    {
        Save progress = (loadedSave as Save);
        if (progress != null)
        {
            Vector3 position = progress.PlayerPos;
            Quaternion rotation = progress.PlayerRot;

            if (scene.name == "overworld")
            {
                SpawnPoint savedSpawn = null;
                // With the enteredVoid quest completed, the player resumes at the oEndSpawn point.
                // If that point isn't found or the quest isn't done, the closest respawn to the
                // saved position is used and made the current spawn point.
                if (progress.QuestData.IsQuest("enteredVoid", Quest.QuestStatus.Completed))
                {
                    savedSpawn = Singleton<Teleporter>.Instance.GetSpawnPointFromName("oEndSpawn");
                }

                if (savedSpawn == null)
                {
                    savedSpawn = Singleton<Teleporter>.Instance.ClosestRespawn(position, true);
                    Singleton<Teleporter>.Instance.SetSpawnPoint(savedSpawn);
                }

                position = savedSpawn.Position;
                rotation = savedSpawn.Rotation;

                Player.Instance.AllowChangeOfState(savedSpawn.PlayerCanTransform);
            }
            else
            {
                // In other scenes the scene's spawn point wins. Without one, the saved position
                // and rotation are kept.
                var spawnPoint = UnityEngine.Object.FindObjectOfType<SceneSpawnPoint>();
                if (spawnPoint != null)
                {
                    position = spawnPoint.transform.position;
                    rotation = spawnPoint.transform.rotation;
                }
                else
                {
                    WelviDex.Logger.Logger.Log("Couldn't find an ingame scene spawn point :(");
                }
            }

            // The save is overwritten with the resolved placement, so OnContinuedGame subscribers
            // receive where the player actually starts.
            progress.PlayerPos = position;
            progress.PlayerRot = rotation;
        }

        // Raised even when the save isn't a Save, in which case subscribers receive null.
        RaiseOnContinuedGame(progress);
    }

    private static void RaiseOnNewGame()
    {
        if (OnNewGame != null)
        {
            OnNewGame();
        }
    }

    private static void RaiseOnContinuedGame(ISave save)
    {
        if (OnContinuedGame != null)
        {
            OnContinuedGame(save);
        }
    }

    public static void RaiseOnSessionStarted()
    {
        isInSession = true;
        // Recorded for GameNotStarted's one-second wait. Before any session it is 0, so that wait
        // counts from app start.
        sessionStartTime = Time.realtimeSinceStartup;
        if (OnSessionStarted != null)
        {
            OnSessionStarted();
        }
    }

    public static void RaiseOnSessionEnded()
    {
        isInSession = false;
        if (OnSessionEnded != null)
        {
            OnSessionEnded();
        }
    }

    public static bool CanCurrentlyPause()
    {
        var level = SceneManager.GetActiveScene().name;
        // Pausing needs both a gameplay scene and PauseHandler's own permission.
        return Game.IsGameLevel(level) && Singleton<PauseHandler>.Instance.IsPausable;
    }

    /// <summary>
    /// Only the listed menu and loading scenes are non-gameplay. Any other scene name counts as a
    /// gameplay level.
    /// </summary>
    private static bool IsGameLevel(string level)
    {
        switch (level)
        {
            case "cleanup":
            case "credits":
            case "gameBootstrap":
            case "loadingScreen":
            case "mainmenu":
            case "splashScreen":
            case "preload":
                return false;
        }

        return true;
    }

    public static bool IsGameLevel()
    {
        return IsGameLevel(SceneManager.GetActiveScene().name);
    }

    public static bool IsInMainMenu()
    {
        var level = SceneManager.GetActiveScene().name;
        // True only on the main menu scene with no session running, so the menu during a session
        // doesn't count.
        return isInSession == false && level == "mainmenu";
    }

    public static IPromise<bool> WaitForGameLoading(ref IEnumerator<float> routine)
    {
        var promise = new Promise<bool>();
        // The caller's previous wait is stopped through the ref, so each routine slot has at most
        // one pending poll.
        if (routine != null)
        {
            MovementEffects.Timing.KillCoroutines(routine);
        }

        routine = MovementEffects.Timing.RunCoroutine(UpdateWaitForGameLoading(promise));

        return promise;
    }

    private static IEnumerator<float> UpdateWaitForGameLoading(Promise<bool> promise)
    {
        // Polls every step until GameNotStarted returns false. The promise is only ever resolved
        // with true and stays pending if the game never starts.
        while (GameNotStarted())
        {
            yield return 0;
        }

        promise.Resolve(true);
    }

    private static bool GameNotStarted()
    {
        // The MasterAudioPlaylistController takes around 1 second to process its data, so wait for that
        if (Time.realtimeSinceStartup - sessionStartTime < 1)
        {
            return true;
        }

        // We're not in a gameplay scene, return
        if (IsGameLevel() == false)
        {
            return true;
        }

        // Level or screen is starting or loading, wait
        if (IsLoading())
        {
            return true;
        }

        return false;
    }

    public static bool IsLoading()
    {
        // Any one of these active counts as loading: the loading screen, a Teleporter transition
        // or load, or a respawn.
        return LoadingScreen.IsOnLoadingScreen || Singleton<Teleporter>.Instance.IsTransitioning || Singleton<Teleporter>.Instance.IsLoading || Respawner.IsRespawning;
    }
}
