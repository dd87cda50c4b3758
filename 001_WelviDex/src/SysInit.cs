/*
 * Boot-time loader that creates and starts the game's services and systems and reports progress
 * for loading. Start launches two promise chains at once. The first creates platform, user,
 * storage, presence, achievement, setting and lifetime services, initializes them in a fixed
 * order, preloads animators, starts dialogue and quest systems, prewarms shaders, creates managers
 * and enables audio. The second loads the asset bundle manifest, the teleporter and the world
 * assets. Each chain writes its own InitProgress, and Update multiplies their average by the
 * object pool and audio progress.
 */
using UnityEngine;
using System.Collections.Generic;
using Builder.AssetBundles;
using WelviDex.SettingStorage;
using WelviDex.Achievements;
using WelviDex.Storage;
using WelviDex.Users;
using SmartLocalization;
using MovementEffects;
using System.Collections;
using WelviDex.Logger;
using WelviDex.Presence;
using WelviDex.Promises;
using System;
using System.Linq;
using WelviDex;
using Logger = WelviDex.Logger.Logger;

public class SysInit : MonoBehaviour, ILoadable
{
    public bool Initialized => initialized;

    public float Progress { get; private set; }

    [SerializeField] private SetGameSettingsDefaults gameDefaults = null;
    [SerializeField] private DarkTonic.MasterAudio.MasterAudio masterAudio = null;
    [SerializeField] private ObjectPool objectPool = null;
    [SerializeField] private ShaderVariantCollection[] prewarmShaders = null;
    [SerializeField] private List<GameObject> masterAudioObjects = null;
    [SerializeField] private GameObject animatorPreloadContainer = null;
        
    /// <summary>
    /// These fields are static, so they outlive this component. ServiceLocator reaches them through
    /// closures that return each field's current value.
    /// </summary>
    private static IPlatformSystem platformSystem;
    private static IStorage storage;
    private static IUserHandle userHandle;
    private static IAchievementHandler achievementHandler;
    private static IGameSettingStorage gameSettingStorage;
    private static IPresenceService presenceService;
    private static ILifetimeService lifetimeService;

    private bool initialized;

    private List<InitProgress> initProgress = new List<InitProgress>();

    /// <summary>
    /// Each chain gets its own InitProgress instance, so it can write progress that
    /// GetInternalProgress averages.
    /// </summary>
    class InitProgress
    {
        public float Progress { get; set; }
    }
    
    private void Awake()
    {
        Progress = 0f;
        Loading.CurrentLoadable = this;
        CursorUtility.HideCursor();
    }

    private void Start()
    {
        Init();
    }

    private void Init()
    {
        var progress1 = new InitProgress();
        var progress2 = new InitProgress();

        initProgress.Add(progress1);
        initProgress.Add(progress2);

        // The two chains run concurrently. initialized is set in Done once the combined promise
        // completes.
        Promise.All(new IPromise[] { InitBase(progress1), InitAssetBundles(progress2) })
            .Catch(ex => Logger.LogException(ex))
            .Done(() =>
            {
                initialized = true;
            });
    }

    private IPromise InitBase(InitProgress progress)
    {
        // Order matters here. FixResolution reads gameSettingStorage, so it must follow
        // CreateServices, and general systems and managers come after service initialization. The
        // progress values mark milestones and reach 1 at the end.
        return CreateServices().Then(() => progress.Progress = 0.13f)
                .Then(() =>
                {
                    return PromiseUtility.RunMEC(FixResolution());
                })
                .Then(() =>
                {
                    return InitializeServices();
                })
                .Then(() => { progress.Progress = 0.23f; return PromiseUtility.RunMEC(PreloadAnimators()); })
                .Then(() => { progress.Progress = 0.35f; })
                .Then(() =>
                {
                    return InitializeGeneralSystems();
                })
                .Then(() => progress.Progress = 0.5f)
                .Then(() => PromiseUtility.RunMEC(PrewarmShaders()))
                .Then(() => progress.Progress = 0.63f)
                .Then(() =>
                {
                    return CreateManagers();
                })
                .Then(() => progress.Progress = 0.78f)
                .Then(() =>
                {
                    return EnableMasterAudio();
                })
                .Then(() => progress.Progress = 1f);
    }

    private IPromise InitAssetBundles(InitProgress progress)
    {
        // Teleporter initialization waits for the manifest, and world assets load only afterward,
        // taking this chain from 0.5 to 1.
        return LoadAssetBundleManifest()
               .Then(() => Teleporter.Instance.Initialize())
               .Then(() => progress.Progress = 0.50f)
               .Then(() =>
               {
                   return WorldPiece.LoadAssets()
                                    .Then(() => progress.Progress = 1f);
               });
    }

    private IPromise LoadAssetBundleManifest()
    {
        Promise promise = new Promise();
        // The directory is per platform: a platform name P gives /AssetBundles/P/.
        string assetBundlePath = "/AssetBundles/" + Utility.GetCurrentPlatformName() + "/";
        AssetBundleManager.SetSourceAssetBundleDirectory(assetBundlePath);
        Logger.Log("Loading AssetBundle Manifest");

        // A load error rejects the returned promise, and completion resolves it.
        AssetBundleManager.Initialize()
            .Then(manifest =>
            {
                Logger.Log("Loaded AssetBundle Manifest");
            })
            .Catch(ex => promise.Reject(ex))
            .Done(manifest =>
            {
                promise.Resolve();
            });


        Logger.Log("AssetBundle Loaded");

        return promise;
    }

    private IPromise CreateManagers()
    {
        PresenceServiceFactory.CreatePresenceServiceManager();
        AchievementHandlerFactory.CreateStatsManager();
        LifetimeFactory.CreateLifetimeServiceManager();

        Logger.Log("Managers created");

        return Promise.Resolved();
    }

    private void Update()
    {
        // Progress is the product of three fractions. For example, internal 0.5, pool 1 and audio
        // 0.8 give 0.4, so Progress reaches 1 only when all three do.
        Progress = GetInternalProgress() * objectPool.Progress * masterAudio.Progress;
    }

    private IEnumerator<float> PreloadAnimators()
    {
        // Each child is activated and then deactivated, one per frame, so its activation runs once
        // during loading.
        for (int i = 0; i < animatorPreloadContainer.transform.childCount; i++)
        {
            Transform child = animatorPreloadContainer.transform.GetChild(i);
            child.gameObject.SetActive(true);
            child.gameObject.SetActive(false);

            yield return 0f;
        }
    }

    private IEnumerator<float> PrewarmShaders()
    {
        Logger.Log("Prewarming shaders...");

        // A null array skips warm-up. Otherwise one collection warms per frame.
        if (prewarmShaders != null)
        {
            for (int i = 0; i < prewarmShaders.Length; i++)
            {
                prewarmShaders[i].WarmUp();
                yield return 0f;
            }
        }

        Logger.Log("Shaders Prewarmed");
    }

    private IPromise CreateServices()
    {
        // Each service creation is followed by a 0.1 s wait, so the seven steps take at least 0.7
        // s.
        var timeToWait = 0.1f;

        return Promise.Sequence(
        () =>
        {
            platformSystem = PlatformSystemFactory.Create();

            ServiceLocator.Register<IPlatformSystem>(() => platformSystem);

            Logger.Log("platformSystem Created");

            return PromiseUtility.RunMEC(Wait(timeToWait));
        },
        () =>
        {
            userHandle = UserHandleFactory.CreateUserHandle();

            ServiceLocator.Register<IUserHandle>(() => userHandle);

            Logger.Log("userHandle Created");

            return PromiseUtility.RunMEC(Wait(timeToWait));
        },
        () =>
        {
            storage = StorageFactory.CreateStorage();

            ServiceLocator.Register<IStorage>(() => storage);

            Logger.Log("storage Created");


            return PromiseUtility.RunMEC(Wait(timeToWait));
        },
        () =>
        {
            presenceService = PresenceServiceFactory.Create();

            ServiceLocator.Register<IPresenceService>(() => presenceService);

            Logger.Log("presenceService Created");

            return PromiseUtility.RunMEC(Wait(timeToWait));
        },
        () =>
        {
            AchievementRepository achievementRepository =
                new AchievementRepository();

            achievementHandler = AchievementHandlerFactory.CreateHandler(achievementRepository);

            ServiceLocator.Register<IAchievementHandler>(() => achievementHandler);

            Logger.Log("achievementHandler Created");

            return PromiseUtility.RunMEC(Wait(timeToWait));
        },
        () =>
        {
            gameSettingStorage = GameSettingStorageFactory.CreateStorage();

            // The type argument is inferred from the field, so this registers IGameSettingStorage,
            // and the lifetime step below registers ILifetimeService.
            ServiceLocator.Register(() => gameSettingStorage);

            Logger.Log("GameSettingStorageFactory Created");

            return PromiseUtility.RunMEC(Wait(timeToWait));
        },
        () =>
        {
            lifetimeService = LifetimeFactory.Create();

            ServiceLocator.Register(() => lifetimeService);

            Logger.Log("LifetimeFactory Created");

            return PromiseUtility.RunMEC(Wait(timeToWait));
        });
    }

    private IPromise InitializeServices()
    {
        // Initialization order differs from creation order: lifetime runs right after platform,
        // and achievements come last. Each step starts only after the previous promise resolves.
        return Promise.Sequence(
            () =>
            {
                Logger.Log("platformSystem.Initialize();");

                return platformSystem.Initialize();
            },
            () =>
            {
                Logger.Log("lifetimeService.Initialize();");

                return lifetimeService.Initialize();
            },
            () =>
            {
                Logger.Log("userHandle.Initialize();");

                return userHandle.Initialize();
            },
            () =>
            {
                Logger.Log("presenceService.Initialize();");

                return presenceService.Initialize();
            },
            () =>
            {
                Logger.Log("storage.Initialize();");

                return storage.Initialize();
            },
            () =>
            {
                Logger.Log("gameSettingStorage.Initialize();");

                return gameSettingStorage.Initialize();
            },
            () =>
            {
                Logger.Log("achievementHandler.Initialize();");

                return achievementHandler.Initialize();
            }
        );
    }

    private IEnumerator<float> Wait(float time = 0.1f)
    {
        yield return Timing.WaitForSeconds(time);
    }

    private IPromise InitializeGeneralSystems()
    {
        Logger.Log("Initializing General Systems!");

        // Dialogue initializes before quests. World, defaults and localization setup run in Done
        // after both.
        IPromise promise = Promise.Sequence(
                   Dialoguer.InitializeAsync,
                   Quests.QuestManager.InitAsync
               );

        promise.Done(() =>
        {
            World.Initialize();
            gameDefaults.SetGameDefaults();

            LanguageManager.SetDontDestroyOnLoad();

            Logger.Log("General systems done");
        });

        return promise;
    }

    private IPromise EnableMasterAudio()
    {
        // Audio objects are enabled near the end of the base chain, after the managers exist.
        masterAudio.gameObject.SetActive(true);

        foreach (GameObject go in masterAudioObjects)
        {
            go.SetActive(true);
        }

        Logger.Log("Activated MasterAudio-objects");

        return Promise.Resolved();
    }

    private IEnumerator<float> FixResolution()
    {
        // This runs only when no saved settings exist. The game goes fullscreen at the display's
        // native size, and the cursor is locked for one frame before its previous lock mode is
        // restored.
        if (!gameSettingStorage.SettingsExist())
        {
            CursorLockMode prevMode = Cursor.lockState;

            Screen.SetResolution((int)Display.main.systemWidth, (int)Display.main.systemHeight, true);
            Cursor.lockState = CursorLockMode.Locked;

            yield return 0f;

            Cursor.lockState = prevMode;
        }
    }

    private float GetInternalProgress()
    {
        // Returns the average of the chain fractions: progress values 0.5 and 1 give 0.75.
        return initProgress.Sum(x => x.Progress) / initProgress.Count;
    }
}
