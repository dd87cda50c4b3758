/*
 * Builds a developer console command table for the running game. When the component starts, it
 * registers each command name with the CLog repository, paired with a handler that takes the typed
 * arguments and returns a reply string. An empty reply means there is nothing to report. The
 * handlers reach shared game state through singletons, the service locator, static flags and
 * FindObjectOfType, and they change quests, the player, rendering, audio, saves and scene loading.
 * Several handlers call each other to build composite shortcuts, such as setup, complete, unlock,
 * save and load.
 */
using SmartLocalization;
using System.Linq;
using System.Text;
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using InControl;
using Quests;
using DarkTonic.MasterAudio;
using WelviDex;
using MovementEffects;
using WelviDex.Achievements;
using WelviDex.SettingStorage;
using WelviDex.Storage;
using WelviDex.Extensions;
using WelviDex.Results;
using WelviDex.Logger;
using UnityEngine.PostProcessing;
using Logger = WelviDex.Logger.Logger;

public class CLogInitializer : MonoBehaviour
{
    /// <summary>
    /// Unity calls this once, before the component's first Update, so the commands exist only after
    /// a CLogInitializer in a loaded scene has started. Each registration ties a name to a lambda
    /// that passes the whole argument array through unchanged.
    /// </summary>
    void Start()
    {
        // Every registration goes into this one repository, and ListCommands later reads its keys
        // to print the available commands.
        CLogRepository repo = Singleton<CLog>.Instance.Repo;

        // ClearLog already returns an empty string, so discarding it and returning string.Empty
        // gives the same reply as the other handlers.
        repo.RegisterCommand("clear", args => { ClearLog(args); return string.Empty;});
        // "teleport" and "tp" share one handler, as do "quit"/"exit" and "language"/"lang" below,
        // so a change to the handler affects both names.
        repo.RegisterCommand("teleport", args => { return Teleport(args); });
        repo.RegisterCommand("tp", args => { return Teleport(args); });
        repo.RegisterCommand("actionSet", args => { return ViewActionSet(args); });
        repo.RegisterCommand("storage", args => { return Storage(args); });
        // "save" and "load" are thin wrappers that go through the Storage handler with a fixed
        // action.
        repo.RegisterCommand("save", args => { return Save(args); });
        repo.RegisterCommand("load", args => { return Load(args); });
        repo.RegisterCommand("quit", args => { return Quit(args); });
        repo.RegisterCommand("exit", args => { return Quit(args); });
        repo.RegisterCommand("language", args => { return ChangeLanguage(args); });
        repo.RegisterCommand("lang", args => { return ChangeLanguage(args); });
        repo.RegisterCommand("progress", args => { return DoProgress(args); });
        repo.RegisterCommand("solve", args => { return SolvePuzzle(args); });
        repo.RegisterCommand("resolution", args => { return SetResolution(args); });
        repo.RegisterCommand("fullscreen", args => { return SetFullscreen(args); });
        repo.RegisterCommand("qm", args => { return LoadQuestManager(args); });
        repo.RegisterCommand("cinema", args => { return CinemaAct(args); });
        repo.RegisterCommand("volume", args => { return Volume(args); });
        repo.RegisterCommand("mute", args => { return Mute(args); });
        repo.RegisterCommand("flight", args => { return Flight(args); });
        repo.RegisterCommand("player", args => { return PlayerActions(args); });
        repo.RegisterCommand("camera", args => { return CameraActions(args); });

        repo.RegisterCommand("loadingScreen", args => { return LoadingScreenActions(args); });

        repo.RegisterCommand("config", args => { return SetConfig(args); });

        repo.RegisterCommand("openTemple", args => { return OpenTempleShortcut(args); });
        repo.RegisterCommand("tabletDeliver", args => { return CompleteTabletShortcut(args); });
        // "complete" with no arguments runs the tablet shortcut for every zone, and with an
        // argument completes whole quest graphs; see CompleteGraphShortcut.
        repo.RegisterCommand("complete", args => { return CompleteGraphShortcut(args); });

        repo.RegisterCommand("achievement", args => { return HandleAchievement(args); });

        // "setup" builds on "complete": it runs the intro shortcut first and then advances every
        // zone graph.
        repo.RegisterCommand("setup", args => { return Setup(args); });

        // "unlock" combines the player and camera unlock sub-commands into one.
        repo.RegisterCommand("unlock", args => { return UnlockComposite(args); });

        repo.RegisterCommand("debuginfo", args => { return HandleDebugInfoCommands(args); });

        repo.RegisterCommand("explore", args => { return HandleExplore(args); });

        repo.RegisterCommand("worlddebug", args => { return HandleWorldDebug(args); });
        repo.RegisterCommand("debugobject", args => { return HandleDebugObject(args); });

        repo.RegisterCommand("fpscap", args => { return FPSCap(args); });
        repo.RegisterCommand("shadowdist", args => { return ShadowDistance(args); });

        repo.RegisterCommand("completetemplequest", args => { return CompleteTempleQuest(args); });

        repo.RegisterCommand("debugerin", args => { return DebugErinAchievement(args); });

        repo.RegisterCommand("list", args => { return ListCommands(args); });

        repo.RegisterCommand("testrespawns", args => { return TestRespawns(args); });

        repo.RegisterCommand("runcredits", args => { return RunCredits(args); });

        repo.RegisterCommand("foliage", args => { return HandleFoliage(args); });
        // Each "stress" call starts another endless teleport loop, and nothing here stops one.
        repo.RegisterCommand("stress", args => { return HandleStress(args); });

        repo.RegisterCommand("pp", args => { return PostProcessCommand(args); });

        repo.RegisterCommand("dumpsave", args => { return DumpSave(args); });

    }

    /// <summary>
    /// Loads the current save through the resolved IStorage and writes its text to the logger.
    /// Arguments are ignored.
    /// </summary>
    private string DumpSave(string[] strings)
    {
        var storage = ServiceLocator.Resolve<IStorage>();
        if(storage == null) { return "Found no Storage Manager"; }

        // The reply below does not wait for this load. The save text appears in the log only when
        // the Done callback runs with the loaded save.
        storage.Load().Done((save) =>
        {
            Logger.Log(save.ToString());
        });
        
        return string.Empty;
    }

    #region Stress

    /// <summary>
    /// Endless coroutine that teleports through the spawn indices in the array, waits for each load
    /// to settle, and then moves to the next index.
    /// </summary>
    IEnumerator DoStressHandling()
    {
        // Spawn indices handed to GetSpawnPointFromIndex in order. Index 11 sits between each of
        // the others, so every second load returns to the same spawn.
        int[] scenes = {
            11,
            33,
            11,
            34,
            11,
            35,
        };
        int count = 0;


        while (true)
        {
            int spawnIndex = scenes[count];
            // Looks up the spawn point, sets it as the target, and then starts the level load. The
            // same three calls as the Teleport command, with the same 2.25 argument.
            var spawn = Singleton<Teleporter>.Instance.GetSpawnPointFromIndex(spawnIndex);
            Logger.Log("Spawning in " + spawn.Level);
            Singleton<Teleporter>.Instance.SetSpawnPoint(spawn);
            Singleton<Teleporter>.Instance.LoadLevel(false, 2.25f);

            // wait a frame:
            yield return 0;

            // while loading, do nothing
            while (
                Singleton<Teleporter>.Instance.IsLoading ||
                Singleton<Teleporter>.Instance.IsTransitioning ||
                LoadingScreen.IsOnLoadingScreen ||
                !Player.Instance.Grounded
                ) yield return 0;

            // wait a little more
            yield return new WaitForSeconds(1f);

            // Wraps the cursor. After the sixth entry (count 5) count becomes 6, which equals
            // scenes.Length, so it resets to 0 and the cycle repeats from index 11.
            count++;
            if (count >= scenes.Length) count = 0;
        }
    }

    private string HandleStress(string[] arg1)
    {
        StartCoroutine(DoStressHandling());
        return string.Empty;
    }

    #endregion

    #region Foliage

    /// <summary>
    /// Switches the foliage quad-tree proximity loader on or off through its static Enabled flag.
    /// The first argument is compared case-insensitively, and any other word, or no argument,
    /// changes nothing.
    /// </summary>
    string HandleFoliage(string[] args)
    {
        if (args.Length > 0)
        {
            var arg = args[0].ToLower();
            if (arg == "on")
            {
                FoliageQuadTreeProximityLoader.Enabled = true;
                Logger.Log("QTree Processor Enabled");
            }
            if (arg == "off")
            {
                FoliageQuadTreeProximityLoader.Enabled = false;
                Logger.Log("QTree Processor Disabled");
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Loads the "credits" level by name. The flag and 0f delay are passed to the teleporter as
    /// given, and arguments are ignored.
    /// </summary>
    string RunCredits(string[] strings)
    {
        Singleton<Teleporter>.Instance.LoadLevel("credits", true, 0f);
        return string.Empty;
    }

    /// <summary>
    /// Starts RespawnRoutine on the MEC Timing runner rather than as a Unity coroutine, so it runs
    /// independently of this component's coroutines.
    /// </summary>
    string TestRespawns(string[] args)
    {
        Timing.RunCoroutine(RespawnRoutine());
        return string.Empty;
    }

    /// <summary>
    /// Runs the respawn sequence once for each respawn point the teleporter reports, with white
    /// fades in and out, and pauses half a second between points.
    /// </summary>
    IEnumerator<float> RespawnRoutine()
    {
        var player = Player.Instance;
        var allRespawns = Singleton<Teleporter>.Instance.AllRespawns();
        foreach (var spawn in allRespawns)
        {
            // The player is captured once before the loop, so every respawn acts on the same
            // Player.Instance even if the sequence swaps state in between.
            yield return TimingExtensions.RunAndWaitUntilDone(Timing.Instance, TeleporterUtility.RespawnSequence(player, Timing.Instance, spawn.Position, spawn.Rotation, new TeleporterUtility.RespawnConfiguration()
            {
                FadeIn = true,
                FadeOut = true,
                FadeInColor = Color.white,
                FadeOutColor = Color.white
            }), false);
            yield return Timing.WaitForSeconds(0.5f);
        }

        yield return 0f;
    }
    #endregion

    #region debug 

    /// <summary>
    /// Shows or hides the ObjectInspector through its static show flag. "show"/"on" and
    /// "hide"/"off" are accepted in any case, and other words leave the flag alone.
    /// </summary>
    string HandleDebugObject(string[] args)
    {
        if (args.Length == 0) return string.Empty;

        var arg0 = args[0].ToLower();

        if (arg0 == "show" || arg0 == "on")
        {
            ObjectInspector.show = true;
        }
        if (arg0 == "hide" || arg0 == "off")
        {
            ObjectInspector.show = false;
        }

        return string.Empty;
    }

    /// <summary>
    /// Same on/off pattern as HandleDebugObject, applied to the static show flag of
    /// WorldLoadViewer.
    /// </summary>
    string HandleWorldDebug(string[] args)
    {
        if (args.Length == 0) return string.Empty;

        var arg0 = args[0].ToLower();

        if (arg0 == "show" || arg0 == "on")
        {
            WorldLoadViewer.show = true;
        }
        if (arg0 == "hide" || arg0 == "off")
        {
            WorldLoadViewer.show = false;
        }

        return string.Empty;
    }

    /// <summary>
    /// Unlocks a random selection of world areas. Arguments are ignored.
    /// </summary>
    string HandleExplore(string[] args)
    {
        // The int overload of Random.Range excludes its maximum, so with 5 areas this gives 1 to 4
        // picks, never all 5.
        int areasToUnlock = UnityEngine.Random.Range(1, World.AllAreas.Length);

        for (int i = 0; i < areasToUnlock; i++)
        {
            // Areas are drawn with replacement, so the same area can be picked more than once.
            // Four picks may then unlock fewer than four distinct areas.
            var area = World.AllAreas[UnityEngine.Random.Range(0, World.AllAreas.Length)];

            World.Unlock(area);
        }

        return string.Empty;
    }

    /// <summary>
    /// Expects two arguments in the form "print on" or "print off", which set DebugInfo.Draw. With
    /// fewer than two arguments it returns before reading anything.
    /// </summary>
    string HandleDebugInfoCommands(string[] args)
    {
        if (args.Length <= 1) return string.Empty;

        if (args[0].ToLower() == "print")
        {
            if (args[1].ToLower() == "off")
            {
                DebugInfo.Draw = false;
            }
            else if (args[1].ToLower() == "on")
            {
                DebugInfo.Draw = true;
            }
        }

        return string.Empty;
    }

    #endregion

    #region unlock all abilities

    /// <summary>
    /// Runs the "unlock" sub-commands of PlayerActions and CameraActions. Their reply strings are
    /// dropped, so the user sees an empty reply even when no Player or CameraController was found.
    /// </summary>
    string UnlockComposite(string[] strings)
    {
        PlayerActions(new string[] { "unlock" });
        CameraActions(new string[] { "unlock" });
        return string.Empty;
    }

    #endregion

    #region dev



    /// <summary>
    /// Moves the quest graphs forward to a late-game state. With no argument, or with any argument
    /// other than "small", the tutorial, all three zone graphs (including each zone's Finished
    /// step) and the temple counters are advanced.
    /// </summary>
    private string Setup(string[] args)
    {
        // The intro graph is always advanced first, before any zone quests.
        CompleteGraphShortcut(new string[] { "intro" });
        if (args.Length >= 1)
        {
            string setupLevel = args[0];
            // The comparison is case-sensitive. "small" runs the same steps as the default except
            // the three zone Finished steps, so each zone stops after tablet delivery.
            if (setupLevel == "small")
            {
                // TUTORIAL FINISH
                QuestManager.SetQuest("tutorialFinish", Quest.QuestStatus.Completed);

                // WESTERN
                QuestManager.Continue("Western Zone", "wKeyPuzzleDone");
                QuestManager.Continue("Western Zone", "wKeyClaim");
                QuestManager.Continue("Western Zone", "wMeetFox");
                QuestManager.Continue("Western Zone", "wTempleOpen");
                QuestManager.Continue("Western Zone", "wTabletClaim");
                QuestManager.Continue("Western Zone", "wTabletDeliver");

                // EASTERN
                QuestManager.Continue("Eastern Zone", "eKeyPuzzleDone");
                QuestManager.Continue("Eastern Zone", "eKeyClaim");
                QuestManager.Continue("Eastern Zone", "eMeetFox");
                QuestManager.Continue("Eastern Zone", "eTempleOpen");
                QuestManager.Continue("Eastern Zone", "eTabletClaim");
                QuestManager.Continue("Eastern Zone", "eTabletDeliver");

                // NORTHERN
                QuestManager.Continue("Northern Zone", "nKeyClaim");
                QuestManager.Continue("Northern Zone", "nMeetFox");
                QuestManager.Continue("Northern Zone", "nTempleOpen");
                QuestManager.Continue("Northern Zone", "nTabletClaim");
                QuestManager.Continue("Northern Zone", "nTabletDeliver");

                // COLLECTABLES
                QuestManager.Continue("Temples", "oneTempleFinished");
                QuestManager.Continue("Temples", "twoTemplesFinished");
                QuestManager.Continue("Temples", "threeTemplesFinished");
                // After the Continue calls, threeTemplesFinished is also set to Completed
                // directly.
                QuestManager.SetQuest("threeTemplesFinished", Quest.QuestStatus.Completed);
            }
            else
            {
                // INVALID!! USE NORMAL SETUP
                Setup(new string[0]);
            }
        }
        else
        {
            // TUTORIAL FINISH
            QuestManager.SetQuest("tutorialFinish", Quest.QuestStatus.Completed);

            // WESTERN
            QuestManager.Continue("Western Zone", "wKeyPuzzleDone");
            QuestManager.Continue("Western Zone", "wKeyClaim");
            QuestManager.Continue("Western Zone", "wMeetFox");
            QuestManager.Continue("Western Zone", "wTempleOpen");
            QuestManager.Continue("Western Zone", "wTabletClaim");
            QuestManager.Continue("Western Zone", "wTabletDeliver");
            QuestManager.Continue("Western Zone", "wFinished");

            // EASTERN
            QuestManager.Continue("Eastern Zone", "eKeyPuzzleDone");
            QuestManager.Continue("Eastern Zone", "eKeyClaim");
            QuestManager.Continue("Eastern Zone", "eMeetFox");
            QuestManager.Continue("Eastern Zone", "eTempleOpen");
            QuestManager.Continue("Eastern Zone", "eTabletClaim");
            QuestManager.Continue("Eastern Zone", "eTabletDeliver");
            QuestManager.Continue("Eastern Zone", "eFinished");

            // NORTHERN
            QuestManager.Continue("Northern Zone", "nKeyClaim");
            QuestManager.Continue("Northern Zone", "nMeetFox");
            QuestManager.Continue("Northern Zone", "nTempleOpen");
            QuestManager.Continue("Northern Zone", "nTabletClaim");
            QuestManager.Continue("Northern Zone", "nTabletDeliver");
            QuestManager.Continue("Northern Zone", "nFinished");

            // COLLECTABLES
            QuestManager.Continue("Temples", "oneTempleFinished");
            QuestManager.Continue("Temples", "twoTemplesFinished");
            QuestManager.Continue("Temples", "threeTemplesFinished");
            QuestManager.SetQuest("threeTemplesFinished", Quest.QuestStatus.Completed);
        }
        return string.Empty;
    }

    /// <summary>
    /// Drives the resolved IAchievementHandler. "clear" with a name clears that achievement, and
    /// "clear" alone clears all of them. "reward" or "award" with a name sets it. Any other method
    /// returns an empty reply.
    /// </summary>
    private string HandleAchievement(string[] args)
    {
        if(args.Length == 0) { return "You need to provide some arguments."; }
        var manager = ServiceLocator.Resolve<IAchievementHandler>();
        if(manager == null) { return "Found no Achievement Manager"; }

        var method = args[0];

        // The method word is matched case-insensitively, but the API name in args[1] is passed on
        // exactly as typed.
        if(method.ToLower() == "clear")
        {
            if(args.Length > 1)
            {
                var apiName = args[1];
                manager.ClearAchievement(apiName);
                return "Cleared achievement: " + apiName;
            }
            else
            {
                manager.ClearAllAchievements();
                return "Cleared all achievements.";
            }
        }
        if(method.ToLower() == "reward" || method.ToLower() == "award")
        {
            if(args.Length < 2) { return "Please provide the APIName of the achievement to award."; }
            var apiName = args[1];
            manager.SetAchievement(apiName);
            // Only logged as an attempt. SetAchievement returns nothing here, so whether the award
            // took effect is not reported.
            Logger.Log("Tried to reward achievement: " + apiName);
        }

        return string.Empty;
    }

    /// <summary>
    /// Runs exactly one storage action: save, load, delete or forget, in any case. More or fewer
    /// arguments are rejected before the service is resolved.
    /// </summary>
    string Storage(string[] args)
    {
        if(args.Length != 1) { return "Storage expects 1 argument: [Action]"; }
        var storage = ServiceLocator.Resolve<IStorage>();
        if(storage == null) { return "Found no Storage Manager"; }

        var method = args[0].ToLower();
        switch (method)
        {
            case "save":
                storage.Save();
                break;
            case "load":
                // Any result of Load is not awaited or used here. DumpSave is the command that
                // reads the loaded save.
                storage.Load();
                break;
            case "delete":
                storage.Delete();
                break;
            case "forget":
                storage.Forget();
                break;
            default:
                // The error echoes the argument as typed, not the lowered form used for matching.
                return args[0] + " is not a supported action.";
        }

        return string.Empty;
    }

    /// <summary>
    /// Writes one float game setting and persists it. The form is "value &lt;section&gt;
    /// &lt;key&gt; &lt;number&gt;", and "value" is the only type accepted.
    /// </summary>
    string SetConfig(string[] args)
    {
        if(args.Length != 4) { return "Set Config expects 4 arguments: [Type] [Section] [Key] [Value]"; }

        var type = args[0];
        if(type.ToLower() == "value")
        {
            var valueString = args[3];
            float value;
            // float.TryParse uses the current culture, so the decimal separator the user must type
            // follows the system locale.
            if(float.TryParse(valueString, out value))
            {
                // set standard float
                var category = args[1].ToLower().FirstLetterToUpper();
                var key = args[2];
                var service = ServiceLocator.Resolve<IGameSettingStorage>();
                var result = service.SetSetting(value, category, key);

                if(result.Success) {
                    // The settings are saved only after a successful SetSetting. A failed set
                    // leaves the stored file untouched and reports result.Error.Message.
                    service.Save();

                    return string.Format("Updated value in {0}-{1} to {2}", category, key, value);
                }
                else
                {
                    return string.Format("Failed to set value in {0}-{1}: {2}", category, key, result.Error.Message);
                }
            }
            else
            {
                return "Failed to parse value: " + valueString;
            }
        }
        else
        {
            return string.Format("Type {0} not supported.", type);
        }
    }

    #endregion

    /// <summary>
    /// Finds the first LoadingScreen in the scene and hides it for "hide", which is matched
    /// case-sensitively. Requires at least one argument, since args[0] is read directly.
    /// </summary>
    string LoadingScreenActions(string[] args)
    {
        var loadingscreen = FindObjectOfType<LoadingScreen>();
        if(loadingscreen == null) { return "No Loading Screen found."; }
        if(args[0] == "hide") { loadingscreen.Hide(); return "Loading Screen hidden."; }

        return string.Empty;
    }

    /// <summary>
    /// Sub-commands for the first Player found in the scene. Requires at least one argument.
    /// freeze, unfreeze and render are matched case-sensitively, while walkscale, runscale,
    /// flightspeed and unlock are matched in any case.
    /// </summary>
    string PlayerActions(string[] args)
    {
        var player = FindObjectOfType<Player>();
        if(player == null) { return "No Player object found."; }

        if(args[0] == "freeze") { player.Freeze(); return "Froze player."; }
        if(args[0] == "unfreeze") { player.Unfreeze(); return "Unfroze player."; }
        // "render" also needs a second argument, on or off. After rendering changes, control falls
        // through the remaining checks and returns an empty reply.
        if(args[0] == "render") {
            if(args[1] == "on") { player.Render(true); }
            else if(args[1] == "off") { player.Render(false); }
        }

        if(args[0].ToLower() == "walkscale")
        {
            // With no value given, the current scale is reported instead of being changed.
            if(args.Length < 2) { return "Current Walk Speed Scale: " + player.Movement.MovementWalkSpeedScale.Value; }

            float scale;
            if(float.TryParse(args[1], out scale))
            {
                player.Movement.MovementWalkSpeedScale.Value = scale;
                return "Set Walk Speed Scale to " + scale;
            }
            else
            {
                return args[1] + " is not a valid scale.";
            }
        }

        if(args[0].ToLower() == "runscale")
        {
            if(args.Length < 2) { return "Current Run Speed Scale: " + player.Movement.MovementRunSpeedScale.Value; }

            float scale;
            if(float.TryParse(args[1], out scale))
            {
                player.Movement.MovementRunSpeedScale.Value = scale;
                return "Set Run Speed Scale to " + scale;
            }
            else
            {
                return args[1] + " is not a valid scale.";
            }
        }

        if (args[0].ToLower() == "flightspeed")
        {
            if (args.Length < 2) { return "Current flightspeed: " + player.Flying.MaxVelocity.Value; }

            float speed;
            if (float.TryParse(args[1], out speed))
            {
                // A valid speed is stored without a confirmation message, and execution falls
                // through to the empty reply at the end.
                player.Flying.MaxVelocity.Value = speed;
            }
            else
            {
                return args[1] + " is not a valid number.";
            }
        }

        if(args[0].ToLower() == "unlock")
        {
            // Unlocks all seven abilities listed here. Each Unlock call is made no matter what
            // state the ability is in.
            player.BankLeftAbility.Unlock();
            player.BankRightAbility.Unlock();
            player.FlapAbility.Unlock();
            player.JumpAbility.Unlock();
            player.LanternAbility.Unlock();
            player.MoveAbility.Unlock();
            player.TransformAbility.Unlock();

            return "Unlocked player abilitites.";
        }

        return string.Empty;
    }

    /// <summary>
    /// Only "unlock" is handled, in any case; it unlocks freelook on the first CameraController
    /// found. Requires at least one argument.
    /// </summary>
    string CameraActions(string[] args)
    {
        var camerCtrl = FindObjectOfType<CameraController>();
        if(camerCtrl == null) { return "No CameraController found."; }

        if(args[0].ToLower() == "unlock")
        {
            camerCtrl.Freelook.Unlock();

            return "Unlocked camera abilites.";
        }

        return string.Empty;
    }

    /// <summary>
    /// Finds a GameObject by the exact name given and completes its Puzzle component at once.
    /// GameObject.Find only returns active objects, so an inactive puzzle reports "Failed to find".
    /// </summary>
    private string SolvePuzzle(string[] args)
    {
        var puzzleName = args[0];
        var puzzleObject = GameObject.Find(puzzleName);
        if (puzzleObject == null)
        {
            return "Failed to find a puzzle object named " + puzzleName;
        }

        var puzzle = puzzleObject.GetComponent<Puzzle>();
        if (puzzle == null)
        {
            return puzzleName + " is not a puzzle.";
        }

        puzzle.InstantComplete();
        return string.Empty;
    }

    #region start and debug quests

    /// <summary>
    /// Advances one zone graph up to its temple-open step. The zone name is matched
    /// case-sensitively against western, eastern and northern. The northern chain starts at
    /// nKeyClaim, with no key-puzzle step.
    /// </summary>
    private string OpenTempleShortcut(string[] args)
    {
        if (args.Length == 0) return string.Empty;

        switch (args[0])
        {
            case "western":

                QuestManager.Continue("Western Zone", "wKeyPuzzleDone");
                QuestManager.Continue("Western Zone", "wKeyClaim");
                QuestManager.Continue("Western Zone", "wMeetFox");
                QuestManager.Continue("Western Zone", "wTempleOpen");

                return "Western Zone progressed to open temple quest.";

            case "eastern":

                QuestManager.Continue("Eastern Zone", "eKeyPuzzleDone");
                QuestManager.Continue("Eastern Zone", "eKeyClaim");
                QuestManager.Continue("Eastern Zone", "eMeetFox");
                QuestManager.Continue("Eastern Zone", "eTempleOpen");

                return "Eastern Zone progressed to open temple quest.";

            case "northern":

                QuestManager.Continue("Northern Zone", "nKeyClaim");
                QuestManager.Continue("Northern Zone", "nMeetFox");
                QuestManager.Continue("Northern Zone", "nTempleOpen");

                return "Northern Zone progressed to tablet open temple quest.";
        }

        return "Invalid zone argument";
    }

    /// <summary>
    /// Advances one zone graph through tablet delivery. Unlike OpenTempleShortcut, western and
    /// eastern start at the KeyCaveOpen step, and northern starts at nKeyPuzzleDone.
    /// </summary>
    private string CompleteTabletShortcut(string[] args)
    {
        if (args.Length == 0) return string.Empty;

        switch (args[0])
        {
            case "western":

                QuestManager.Continue("Western Zone", "wKeyCaveOpen");
                QuestManager.Continue("Western Zone", "wKeyPuzzleDone");
                QuestManager.Continue("Western Zone", "wKeyClaim");
                QuestManager.Continue("Western Zone", "wMeetFox");
                QuestManager.Continue("Western Zone", "wTempleOpen");
                QuestManager.Continue("Western Zone", "wTabletClaim");
                QuestManager.Continue("Western Zone", "wTabletDeliver");

                return "Western Zone progressed to tablet deliver quest.";

            case "eastern":

                QuestManager.Continue("Eastern Zone", "eKeyCaveOpen");
                QuestManager.Continue("Eastern Zone", "eKeyPuzzleDone");
                QuestManager.Continue("Eastern Zone", "eKeyClaim");
                QuestManager.Continue("Eastern Zone", "eMeetFox");
                QuestManager.Continue("Eastern Zone", "eTempleOpen");
                QuestManager.Continue("Eastern Zone", "eTabletClaim");
                QuestManager.Continue("Eastern Zone", "eTabletDeliver");

                return "Eastern Zone progressed to tablet deliver quest.";

            case "northern":

                QuestManager.Continue("Northern Zone", "nKeyPuzzleDone");
                QuestManager.Continue("Northern Zone", "nKeyClaim");
                QuestManager.Continue("Northern Zone", "nMeetFox");
                QuestManager.Continue("Northern Zone", "nTempleOpen");
                QuestManager.Continue("Northern Zone", "nTabletClaim");
                QuestManager.Continue("Northern Zone", "nTabletDeliver");

                return "Northern Zone progressed to tablet deliver quest.";
        }

        return "Invalid zone argument";
    }

    /// <summary>
    /// With no argument, runs the tablet shortcut for each zone. With "intro", a zone name or
    /// "all", it runs the full chain for that graph, including the zone's Finished step.
    /// </summary>
    private string CompleteGraphShortcut(string[] args)
    {
        if(args.Length == 0)
        {
            CompleteTabletShortcut(new string[] { "western" });
            CompleteTabletShortcut(new string[] { "eastern" });
            CompleteTabletShortcut(new string[] { "northern" });
            // "void" matches none of the cases in CompleteTabletShortcut, so this call returns its
            // invalid-zone message and changes no quests.
            CompleteTabletShortcut(new string[] { "void" });
            
            return "Completed all";
        }

        switch (args[0])
        {
            case "all":

                // "all" completes the tutorial, recurses into the intro and each zone case, then
                // advances the temple counters and sets threeTemplesFinished to Completed
                // directly, matching the default path of Setup.
                QuestManager.SetQuest("tutorialFinish", Quest.QuestStatus.Completed);
                CompleteGraphShortcut(new string[] { "intro" });
                CompleteGraphShortcut(new string[] { "western" });
                CompleteGraphShortcut(new string[] { "eastern" });
                CompleteGraphShortcut(new string[] { "northern" });
                QuestManager.Continue("Temples", "oneTempleFinished");
                QuestManager.Continue("Temples", "twoTemplesFinished");
                QuestManager.Continue("Temples", "threeTemplesFinished");
                QuestManager.SetQuest("threeTemplesFinished", Quest.QuestStatus.Completed);
                return "Complete all";

            case "intro":

                QuestManager.Continue("Intro", "claimLantern");
                QuestManager.Continue("Intro", "introCaveExit");
                QuestManager.Continue("Intro", "talkToFox");

                return "Completed Intro to Fox";

            case "western":

                QuestManager.Continue("Western Zone", "wKeyPuzzleDone");
                QuestManager.Continue("Western Zone", "wKeyClaim");
                QuestManager.Continue("Western Zone", "wMeetFox");
                QuestManager.Continue("Western Zone", "wTempleOpen");
                QuestManager.Continue("Western Zone", "wTabletClaim");
                QuestManager.Continue("Western Zone", "wTabletDeliver");
                QuestManager.Continue("Western Zone", "wFinished");

                return "Completed Western Zone";

            case "eastern":

                QuestManager.Continue("Eastern Zone", "eKeyPuzzleDone");
                QuestManager.Continue("Eastern Zone", "eKeyClaim");
                QuestManager.Continue("Eastern Zone", "eMeetFox");
                QuestManager.Continue("Eastern Zone", "eTempleOpen");
                QuestManager.Continue("Eastern Zone", "eTabletClaim");
                QuestManager.Continue("Eastern Zone", "eTabletDeliver");
                QuestManager.Continue("Eastern Zone", "eFinished");

                return "Completed Eastern Zone";

            case "northern":

                QuestManager.Continue("Northern Zone", "nKeyClaim");
                QuestManager.Continue("Northern Zone", "nMeetFox");
                QuestManager.Continue("Northern Zone", "nTempleOpen");
                QuestManager.Continue("Northern Zone", "nTabletClaim");
                QuestManager.Continue("Northern Zone", "nTabletDeliver");
                QuestManager.Continue("Northern Zone", "nFinished");

                return "Completed Northern Zone";
        }

        return "Invalid zone argument";
    }

    #endregion

    /// <summary>
    /// Only "skip" is acted on, matched case-sensitively, and it skips the currently running
    /// cinematic.
    /// </summary>
    public string CinemaAct(params string[] args)
    {
        if(args.Length == 0) { return string.Empty; }

        if(args[0] == "skip")
        {
            Cinema.SkipCurrent();
            return "Skipping current cinematic.";
        }

        return string.Empty;
    }

    /// <summary>
    /// Arguments are ignored. Each call inverts the player's ChangeStateAllowed flag, so two calls
    /// return it to where it started.
    /// </summary>
    public string Flight(params string[] args)
    {
        // toggle flight on/off

        var player = FindObjectOfType<Player>();
        if(player != null)
        {
            player.AllowChangeOfState(!player.ChangeStateAllowed);
        }

        return string.Empty;
    }

    /// <summary>
    /// Sets the volume to zero through Volume. There is no separate unmute; "volume 1" restores
    /// sound.
    /// </summary>
    public string Mute(params string[] args)
    {
        return Volume(new string[] {"0"});
    }

    /// <summary>
    /// Parses one float, clamps it to 0–1 and applies it to both the master and playlist master
    /// volumes. For example, "1.5" becomes 1, and "-2" becomes 0.
    /// </summary>
    public string Volume(params string[] args)
    {
        if (args.Length == 0) return string.Empty;
        float vol;
        if (float.TryParse(args[0], out vol))
        {
            vol = Mathf.Clamp01(vol);
            MasterAudio.MasterVolumeLevel = vol;
            MasterAudio.PlaylistMasterVolume = vol;
            return "Volume set to " + vol + ".";
        }

        return "Failed to parse volume args.";
    }

    #region quest

    /// <summary>
    /// Quest manager sub-commands: "print" logs the manager's dump, "complete &lt;quest&gt;" marks
    /// a quest Completed, and "continue &lt;graph&gt; &lt;quest&gt;" moves a graph forward.
    /// Sub-command names are case-sensitive.
    /// </summary>
    public string LoadQuestManager(params string[] args)
    {
        if(args.Length == 0) return string.Empty;
        if (args[0] == "print")
        {
            Logger.Log(QuestManager.Print());
        }
        else if (args[0] == "complete")
        {
            if(args.Length < 2 || string.IsNullOrEmpty(args[1]))
            {
                return "You need to provide a quest";
            }
            else
            {
                // SetQuest returns false when the name is unknown, and that is reported as a
                // missing quest.
                if (QuestManager.SetQuest(args[1], Quest.QuestStatus.Completed))
                {
                    return string.Format("{0} is now completed.", args[1]);
                }
                else
                {
                    return string.Format("{0} does not exist in the questmanager.", args[1]);
                }
            }
        }
        else if(args[0] == "continue")
        {
            if (args.Length < 3)
            {
                return "You need to provide a graph name and quest name to move a graph forward. [qm continue {graphName} {questName}]";
            }
            else
            {
                var graphName = args[1];
                var questName = args[2];
                if (QuestManager.Continue(graphName, questName))
                {
                    return string.Format("Successfully continues {0} to {1}", graphName, questName);
                }
                else
                {
                    return string.Format("Failed to continue {0} to {1}", graphName, questName);
                }
            }
        }

        return string.Empty;
    }

    #endregion quest

    #region log

    /// <summary>
    /// Clears the CLog singleton's output. Arguments are ignored.
    /// </summary>
    public string ClearLog(params string[] args)
    {
        Singleton<CLog>.Instance.Clear();
        return string.Empty;
    }

    #endregion

    #region resolution

    /// <summary>
    /// With no arguments, reports the current resolution. With "list", returns one supported
    /// resolution per line. With two integers, sets width and height while keeping the current
    /// fullscreen mode. Any other argument count returns an empty reply.
    /// </summary>
    public string SetResolution(params string[] args)
    {

        if(args.Length == 0)
        {
            return "Current Resolution: " + ResolutionHelper.ToReadable(Screen.currentResolution);
        }
        else if(args.Length == 1)
        {
            if(args[0].ToLower() == "list")
            {
                var resolutions = Screen.resolutions.Select(res => ResolutionHelper.ToReadable(res));
                return string.Join("\n", resolutions.ToArray());
            }
        }
        else if(args.Length == 2)
        {
            // Convert.ToInt32 throws on non-numeric text, and nothing here catches it.
            var width = Convert.ToInt32(args[0]);
            var height = Convert.ToInt32(args[1]);

            Screen.SetResolution(width, height, Screen.fullScreen);
        }

        return string.Empty;
    }

    /// <summary>
    /// With no argument, reports the fullscreen state. With one argument, it must parse as a bool
    /// ("true" or "false", in any case), and that mode is applied at the current resolution's size.
    /// </summary>
    private string SetFullscreen(string[] args)
    {
        if (args.Length == 0)
        {
            return Screen.fullScreen ? "Screen is currently in fullscreen." : "Screen is currently not in fullscreen.";
        }
        else if (args.Length == 1)
        {
            bool full;
            if (bool.TryParse(args[0], out full))
            {
                Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, full);
            }
            else
            {
                return "Failed to parse " + args[0];
            }
        }

        return string.Empty;
    }

    #endregion resolution

    #region action set

    /// <summary>
    /// Lists the interface, camera and character action sets. Each section has a banner, then one
    /// line per action: the action name followed by its binding names, separated by single spaces.
    /// </summary>
    public string ViewActionSet(string[] strings)
    {
        StringBuilder returnBuilder = new StringBuilder();
        
        var interfaceSet = ActionSets.GetSet<InterfaceActionSet>();

        returnBuilder.AppendLine("================================");
        returnBuilder.AppendLine("======= INTERFACE SET ==========");
        returnBuilder.AppendLine("================================");
        returnBuilder.AppendLine(string.Empty);

        foreach (PlayerAction action in interfaceSet.Actions)
        {
            string actionString = action.Name;
            foreach (BindingSource binding in action.Bindings)
            {
                actionString += " " + binding.Name;
            }
            returnBuilder.AppendLine(actionString);
        }

        var cameraSet = ActionSets.GetSet<CameraActionSet>();
        
        returnBuilder.AppendLine("================================");
        returnBuilder.AppendLine("========= CAMERA SET ===========");
        returnBuilder.AppendLine("================================");
        returnBuilder.AppendLine(string.Empty);

        foreach (PlayerAction action in cameraSet.Actions)
        {
            string actionString = action.Name;
            foreach (BindingSource binding in action.Bindings)
            {
                actionString += " " + binding.Name;
            }
            returnBuilder.AppendLine(actionString);
        }

        var characterSet = ActionSets.GetSet<CharacterActionSet>();
        
        returnBuilder.AppendLine("================================");
        returnBuilder.AppendLine("========= PLAYER SET ===========");
        returnBuilder.AppendLine("================================");
        returnBuilder.AppendLine(string.Empty);

        foreach (PlayerAction action in characterSet.Actions)
        {
            string actionString = action.Name;
            foreach (BindingSource binding in action.Bindings)
            {
                actionString += " " + binding.Name;
            }
            returnBuilder.AppendLine(actionString);
        }

        return returnBuilder.ToString();
    }

    #endregion

    #region progress

    /// <summary>
    /// Sets a named GameProgress flag. The value goes through Convert.ToBoolean, so only "true" or
    /// "false" in any case is accepted, and other text throws. With fewer than two arguments
    /// nothing is set.
    /// </summary>
    public string DoProgress(params string[] args)
    {
        if (args.Length < 2) return string.Empty;
        var progressName = args[0];
        var @value = Convert.ToBoolean(args[1]);
        Singleton<GameProgress>.Instance.SetProgress(progressName, value);
        return string.Empty;
    }

    #endregion progress

    #region teleport

    /// <summary>
    /// With no argument, returns the teleporter's spawn info one entry per line. With an index,
    /// sets that spawn point and loads its level with the same arguments the stress loop uses.
    /// </summary>
    public string Teleport(params string[] args)
    {
        if (args.Length == 0)
        {
            var spawnInfo = Singleton<Teleporter>.Instance.GetSpawnInfo();
            string outText = string.Empty;
            for (int i = 0; i < spawnInfo.Length; i++)
            {
                outText = outText + spawnInfo[i] + "\n";
            }
            return outText;
        }

        int index = 0;
        try
        {
            // Non-numeric text is caught below as FormatException. A number too large for an int,
            // such as 99999999999, throws OverflowException, which this catch does not handle.
            index = Convert.ToInt32(args[0]);
        }
        catch (FormatException)
        {
            return "Invalid argument. Use: \"tp INDEX\"";
        }

        var spawn = Singleton<Teleporter>.Instance.GetSpawnPointFromIndex(index);

        Singleton<Teleporter>.Instance.SetSpawnPoint(spawn);

        Singleton<Teleporter>.Instance.LoadLevel(false, 2.25f);

        return "Loading " + spawn.Identifier;
    }

    #endregion

    /// <summary>
    /// Application.Quit has no effect inside the Unity editor, so this only exits in a built
    /// player.
    /// </summary>
    public string Quit(params string[] args)
    {
        Application.Quit();
        return string.Empty;
    }

    public string Save(params string[] args)
    {
        return Storage(new string[] { "save" });
    }

    public string Load(params string[] args)
    {
        return Storage(new string[] { "load" });
    }

    /// <summary>
    /// With no argument, returns the currently loaded language. With one argument, passes it to
    /// LocalizationUtility.ChangeLanguage and reports success without checking the result. With
    /// more arguments, nothing happens.
    /// </summary>
    public string ChangeLanguage(params string[] args)
    {
        if (args.Length == 0)
        {
            return LanguageManager.Instance.LoadedLanguage;
        }
        else if (args.Length == 1)
        {
            LocalizationUtility.ChangeLanguage(args[0]);
            return "Changed language.";
        }
        return string.Empty;
    }

    /// <summary>
    /// A parsable integer becomes the target frame rate. A missing or invalid argument sets -1,
    /// which removes the cap.
    /// </summary>
    public string FPSCap(params string[] args)
    {
        int fps;
        if (args.Length > 0 && int.TryParse(args[0], out fps))
        {
            Application.targetFrameRate = fps;
            return "FPScap changed to: " + fps;
        }
        else
        {
            Application.targetFrameRate = -1;
            return "FPScap changed to: unlimited";
        }
    }

    /// <summary>
    /// Maps "true"/"on" to a vSyncCount of 1 (sync every frame) and "false"/"off" to 0, matched in
    /// any case.
    /// </summary>
    public string HandleVsync(params string[] args)
    {
        if (args.Length > 0)
        {
            var arg = args[0].ToLower();

            if (arg == "true" || arg == "on")
            {
                QualitySettings.vSyncCount = 1;
                return "VSync is on.";
            }
            else if (arg == "false" || arg == "off")
            {
                QualitySettings.vSyncCount = 0;
                return "VSync is off.";
            }
            else
            {
                return arg + " is an invalid argument.";
            }
        }

        return "You need to provide an argument (on/off)";
    }

    /// <summary>
    /// An integer argument sets the quality shadow distance. Anything else only reports the current
    /// value.
    /// </summary>
    public string ShadowDistance(params string[] args)
    {
        int shadow;
        if (args.Length > 0 && int.TryParse(args[0], out shadow))
        {
            QualitySettings.shadowDistance = shadow;
            return "ShadowDistance changed to: " + shadow;
        }
        else
        {
            return "ShadowDistance is: " + QualitySettings.shadowDistance;
        }
    }

    #region complete templequest
    
    /// <summary>
    /// Sets the temple-count quests for the number 0 to 3 given in args[0]: the first n+1 quests in
    /// the chain are set to Completed, the next one to Ongoing and the rest to Undiscovered. For
    /// example, "2" completes none, one and two, and sets three to Ongoing. Requires at least one
    /// argument.
    /// </summary>
    public string CompleteTempleQuest(params string[] args)
    {
        // 0+"" evaluates to the string "0", so this is a plain string comparison, and "00" or " 0"
        // will not match.
        if(args[0] == 0+"")
        {
            QuestManager.SetQuest("noTemplesFinished", Quest.QuestStatus.Completed);
            QuestManager.SetQuest("oneTempleFinished", Quest.QuestStatus.Ongoing);
            QuestManager.SetQuest("twoTemplesFinished", Quest.QuestStatus.Undiscovered);
            QuestManager.SetQuest("threeTemplesFinished", Quest.QuestStatus.Undiscovered);

            return "Set completion to no temples";

        }
        else if(args[0] == 1+"")
        {
            QuestManager.SetQuest("noTemplesFinished", Quest.QuestStatus.Completed);
            QuestManager.SetQuest("oneTempleFinished", Quest.QuestStatus.Completed);
            QuestManager.SetQuest("twoTemplesFinished", Quest.QuestStatus.Ongoing);
            QuestManager.SetQuest("threeTemplesFinished", Quest.QuestStatus.Undiscovered);

            return "Set completion to 1 temple";

        }
        else if(args[0] == 2+"")
        {
            QuestManager.SetQuest("noTemplesFinished", Quest.QuestStatus.Completed);
            QuestManager.SetQuest("oneTempleFinished", Quest.QuestStatus.Completed);
            QuestManager.SetQuest("twoTemplesFinished", Quest.QuestStatus.Completed);
            QuestManager.SetQuest("threeTemplesFinished", Quest.QuestStatus.Ongoing);

            return "Set completion to 2 temples";

        }
        else if(args[0] == 3+"")
        {
            QuestManager.SetQuest("noTemplesFinished", Quest.QuestStatus.Completed);
            QuestManager.SetQuest("oneTempleFinished", Quest.QuestStatus.Completed);
            QuestManager.SetQuest("twoTemplesFinished", Quest.QuestStatus.Completed);
            QuestManager.SetQuest("threeTemplesFinished", Quest.QuestStatus.Completed);

            return "Set completion to 3 temples";
        }

        return "Please enter a number (0-3)";
    }

    #endregion

    #region erinAchievement
    
    /// <summary>
    /// Advances the temple counter to one finished temple and moves the t1_erin graph to
    /// t1_erin_02. Arguments are ignored.
    /// </summary>
    public string DebugErinAchievement(params string[] args)
    {
        QuestManager.Continue("Temples", "oneTempleFinished");
        QuestManager.Continue("t1_erin", "t1_erin_02");

        return "Your wish is my command.";
    }

    #endregion

    #region commandlist

    /// <summary>
    /// Prints every registered command name on its own line, in whatever order the repository's
    /// Keys yields them.
    /// </summary>
    public string ListCommands(params string[] args)
    {
        var repo = Singleton<CLog>.Instance.Repo;
        StringBuilder sb = new StringBuilder();
        foreach (var key in repo.Keys)
        {
            sb.AppendLine(key);
        }

        return sb.ToString();
    }

    #endregion

    /// <summary>
    /// Toggles one effect on the main camera by short code: aa, ao, bloom, ul (user LUT), tmf, cfx,
    /// or ppb for the whole PostProcessingBehaviour. Each toggle inverts the current state and
    /// replies with the new one. Requires at least one argument and a main camera with these
    /// components.
    /// </summary>
    public string PostProcessCommand(params string[] args)
    {
        string arg = args[0];

        var ppb = Camera.main.GetComponent<PostProcessingBehaviour>();

        if(arg == "aa")
        {
            // This flips the flag on the shared profile asset, so every behaviour using the same
            // profile sees the change.
            ppb.profile.antialiasing.enabled = !ppb.profile.antialiasing.enabled;
            return "Antialiasing set to: " + ppb.profile.antialiasing.enabled;
        }
        else if(arg == "ao")
        {
            ppb.profile.ambientOcclusion.enabled = !ppb.profile.ambientOcclusion.enabled;
            return "AmbientOcclusion set to: " + ppb.profile.ambientOcclusion.enabled;
        }
        else if(arg == "bloom")
        {
            ppb.profile.bloom.enabled = !ppb.profile.bloom.enabled;
            return "Bloom set to: " + ppb.profile.bloom.enabled;
        }
        else if(arg == "ul")
        {
            ppb.profile.userLut.enabled = !ppb.profile.userLut.enabled;
            return "UserLut set to: " + ppb.profile.userLut.enabled;
        }
        else if(arg == "tmf")
        {
            // TextureMappedFog and CloudFX are looked up again with GetComponent on each use
            // instead of being stored, so the reply reads the state after the toggle.
            Camera.main.GetComponent<TextureMappedFog>().enabled = !Camera.main.GetComponent<TextureMappedFog>().enabled;
            return "TextureMappedFog set to: " + Camera.main.GetComponent<TextureMappedFog>().enabled;
        }
        else if(arg == "cfx")
        {
            Camera.main.GetComponent<CloudFX>().enabled = !Camera.main.GetComponent<CloudFX>().enabled;
            return "CloudFX set to: " + Camera.main.GetComponent<CloudFX>().enabled;
        }
        else if(arg == "ppb")
        {
            ppb.enabled = !ppb.enabled;
            return "PostProcessingBehaviour set to: " + ppb.enabled;
        }

        return "No effect by that name.";
    }
}
