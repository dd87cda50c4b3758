/*
 * Streams a region of the world as an additively loaded scene and shows or hides its content
 * depending on whether any IWorldMember is registered. Every enabled piece sits in the static All
 * list, which the static helpers scan for progress and state. Load starts an async load;
 * OnSceneLoaded matches the scene by name, and FinalizeLoading collects roots, caches receivers,
 * marks the piece Loaded and hides the content. After that, Update calls Activate while members
 * exist, which enables everything in one frame, or Inactivate, which disables over many frames in
 * a coroutine run by the Timing component.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

using MovementEffects;

using WelviDex.Logger;
using WelviDex.Promises;
using WelviDex.Extensions;


using Builder.AssetBundles;
using Debug = UnityEngine.Debug;

public class WorldPiece : MonoBehaviour
{
    /// <summary>
    /// World-space box that WorldPieceLoader tests against its load and unload boxes to decide
    /// membership.
    /// </summary>
    [SerializeField]
    private Bounds bounds;

    public Bounds Bounds { get { return bounds; } }

    [SerializeField]
    private string scenePath;

    private Timing timing;

    /// <summary>
    /// Root objects of the loaded scene; null until FinalizeLoading fills the list, which happens
    /// before the piece is marked Loaded.
    /// </summary>
    private List<GameObject> roots;
    private Scene loadedScene;

    private AsyncOperation loadOperation;

    /// <summary>
    /// Holds every enabled piece in enable order; OnEnable adds to it and OnDisable removes from
    /// it.
    /// </summary>
    public static List<WorldPiece> All = new List<WorldPiece>();

    #region Loading

    /// <summary>
    /// Loads pieces one at a time, yielding until the current one leaves Loading, so scene loads
    /// never overlap. It then waits a frame, then until no piece is Inactivating, then until none
    /// is Activating. A piece whose scene is never matched in OnSceneLoaded keeps this loop
    /// waiting.
    /// </summary>
    public static IEnumerator<float> LoadAndSettleAll()
    {
        for (int i = 0; i < All.Count; i++)
        {
            All[i].Load();
            while (All[i].IsLoading)
            {
                yield return 0f;
            }
        }

        // Gives the deactivation started at the end of FinalizeLoading a frame to begin, since
        // otherwise the check could run before its coroutine sets Inactivating.
        yield return 0f;
        while (WorldPiece.IsAny(ActivationState.Inactivating))
        {
            yield return 0f;
        }
        while (WorldPiece.IsAny(ActivationState.Activating))
        {
            yield return 0f;
        }
    }

    /// <summary>
    /// Returns true as soon as one piece has the given state; an empty list gives false.
    /// </summary>
    public static bool IsAny(ActivationState state)
    {
        for (int i = 0; i < WorldPiece.All.Count; i++)
        {
            var workingPiece = WorldPiece.All[i];
            if (workingPiece.ActivatingState == state)
            {
                return true;
            }
        }
        return false;
    }

    public static bool IsAny(LoadState state)
    {
        for (int i = 0; i < WorldPiece.All.Count; i++)
        {
            var workingPiece = WorldPiece.All[i];
            if (workingPiece.LoadingState == state)
            {
                return true;
            }
        }
        return false;
    }

    public static bool IsAnyLoading
    {
        get
        {
            for (int i = 0; i < WorldPiece.All.Count; i++)
            {
                var workingPiece = WorldPiece.All[i];
                if (workingPiece.IsLoading)
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Averages Progress over all pieces, or returns 0 when there are none. Example: pieces at
    /// Loaded (1), Loading at operation progress 0.5 (0.4) and Unloaded (0) give 1.4 / 3 ≈ 0.47.
    /// </summary>
    public static float TotalProgress
    {
        get
        {
            if (All.Count == 0)
            {
                return 0f;
            }

            var totalProgress = 0f;
            for (int i = 0; i < All.Count; i++)
            {
                var workingPiece = All[i];
                totalProgress += workingPiece.Progress;
            }
            return totalProgress / All.Count;
        }
    }

    /// <summary>
    /// Scene paths gathered from the bundles by LoadAssets and searched by GetSceneNameToLoad.
    /// </summary>
    private static string[] assetBundleNames = new string[0];
    /// <summary>
    /// Loads the six overworld bundles in parallel and appends each bundle's scene paths as it
    /// resolves. The returned promise resolves once all six have. Calling it again appends the same
    /// paths again; GetSceneNameToLoad returns the first match, so its results stay the same.
    /// </summary>
    public static IPromise LoadAssets()
    {
        var bundleNames = new string[6]
        {
            "overworld_center",
            "overworld_eastern",
            "overworld_global",
            "overworld_north",
            "overworld_south",
            "overworld_western",
        };

        var loads = new List<IPromise<LoadedAssetBundle>>();
        foreach (var bundle in bundleNames)
        {
            var promise = AssetBundleManager.LoadAssetBundle(bundle, isLoadingManifest: false)
                .Then(assetBundle =>
                {
                    Merge(ref assetBundleNames, assetBundle.Bundle.GetAllScenePaths());
                    Logger.Log($"Finished loading {bundle}");
                });

            loads.Add(promise);
        }

        return Promise<LoadedAssetBundle>.All(loads)
            .Then(x => Promise.Resolved());
    }

    /// <summary>
    /// Replaces front with a new array holding front's items followed by back's. Example: lengths 2
    /// and 3 give 5 elements, with back starting at index 2.
    /// </summary>
    private static void Merge<T>(ref T[] front, T[] back)
    {
        var result = new T[front.Length + back.Length];
        Array.Copy(front, result, front.Length);
        Array.Copy(back, 0, result, front.Length, back.Length);
        front = result;
    }

    #endregion

    #region Load State

    public bool IsLoading { get { return loadingState == LoadState.Loading; } }
    public bool IsLoaded { get { return loadingState == LoadState.Loaded; } }

    public bool IsUnloading { get { return loadingState == LoadState.Unloading; } }
    public bool IsUnloaded { get { return loadingState == LoadState.Unloaded; } }

    public bool IsActivating { get { return activatingState == ActivationState.Activating; } }
    public bool IsActivated { get { return activatingState == ActivationState.Activated; } }
    public bool IsInactivating { get { return activatingState == ActivationState.Inactivating; } }
    public bool IsInactivated { get { return activatingState == ActivationState.Inactivated; } }

    public bool IsTransitioning { get { return IsLoading || IsUnloading || IsActivating || IsInactivating; } }

    #endregion

    #region Loading State

    /// <summary>
    /// Raw operation progress; 0 before the first Load.
    /// </summary>
    public float LoadProgress { get { return loadOperation == null ? 0f : loadOperation.progress; } }

    public enum LoadState
    {
        Loading,
        Loaded,
        Unloading,
        Unloaded
    }

    private LoadState loadingState;

    #endregion

    #region Activation State

    public enum ActivationState
    {
        Activating,
        Activated,
        Inactivating,
        Inactivated
    }

    private ActivationState activatingState;

    public LoadState LoadingState { get { return loadingState; } }
    public ActivationState ActivatingState { get { return activatingState; } }

    #endregion

    #region progress

    /// <summary>
    /// Maps load progress into [0, 1] for TotalProgress. A running operation counts at 80%, so 0.5
    /// gives 0.4. Loading with no operation reports 0.5, Loaded is 1, and Unloading and Unloaded
    /// are 0.
    /// </summary>
    public float Progress
    {
        get
        {
            switch (loadingState)
            {
                case LoadState.Loading:
                    return loadOperation != null ? loadOperation.progress * 0.8f : 0.5f;
                case LoadState.Loaded:
                    return 1f;
                default:
                    return 0f;
            }
        }
    }
    #endregion

    #region members

    /// <summary>
    /// Objects keeping this piece active. Update activates while the list is non-empty, and
    /// duplicates are not rejected here.
    /// </summary>
    private List<IWorldMember> members;

    #endregion

    #region receivers

    /// <summary>
    /// Receivers under each root, keyed by that root. FindReceivers fills these and adds an entry
    /// only for roots that have at least one receiver.
    /// </summary>
    private Dictionary<GameObject, List<IActivateWorldReceiver>> activateReceivers;
    private Dictionary<GameObject, List<IInactivateWorldReceiver>> inactivateReceivers;

    #endregion

    void Awake()
    {
        members = new List<IWorldMember>();

        activateReceivers = new Dictionary<GameObject, List<IActivateWorldReceiver>>();
        inactivateReceivers = new Dictionary<GameObject, List<IInactivateWorldReceiver>>();

        timing = this.GetOrAddComponent<Timing>();

        // Starting as Activated lets the first Inactivate after loading pass its guards and hide
        // the new content until a member registers.
        loadingState = LoadState.Unloaded;
        activatingState = ActivationState.Activated;
    }

    void Start()
    {
    }

    void OnDestroy()
    {
    }

    private void OnEnable()
    {
        WorldPiece.All.Add(this);
    }

    private void OnDisable()
    {
        WorldPiece.All.Remove(this);
    }

    public void RegisterMember(IWorldMember member)
    {
        members.Add(member);
    }

    public void UnregisterMember(IWorldMember member)
    {
        members.Remove(member);
    }

    /// <summary>
    /// Runs every frame; the guards in Activate and Inactivate make repeated calls do nothing
    /// except in the one state each accepts.
    /// </summary>
    void Update()
    {
        if (members.Count > 0)
        {
            Activate();
        }
        else
        {
            Inactivate(firstDeactivation: false);
        }
    }

    /// <summary>
    /// Runs only when the piece is Loaded and Inactivated, so a member that registers while
    /// DeferredInactivation is running waits for it to finish. For each root it enables the
    /// grandchildren, then the children, then the root in one frame, and then calls that root's
    /// activate receivers.
    /// </summary>
    void Activate()
    {
        if (!IsLoaded)
        {
            return;
        }
        if (!IsInactivated)
        {
            return;
        }
        if (IsActivating)
        {
            return;
        }
        if (IsActivated)
        {
            return;
        }
        activatingState = ActivationState.Activating;

        // Walks backwards so that removing a destroyed root does not skip the next one.
        for (int i = roots.Count - 1; i >= 0; --i)
        {
            var root = roots[i];
            if (root == null)
            {
                roots.RemoveAt(i);
                continue;
            }

            // A child carrying WorldPieceActivationExcluder is skipped together with its children;
            // an excluded grandchild is skipped on its own.
            for (int firstChildIdx = 0; firstChildIdx < root.transform.childCount; firstChildIdx++)
            {
                var firstChild = root.transform.GetChild(firstChildIdx).gameObject;
                WorldPieceActivationExcluder firstExcluder = firstChild.GetComponent<WorldPieceActivationExcluder>();
                if (firstExcluder != null)
                {
                    continue;
                }
                for (int secondChildIdx = 0; secondChildIdx < firstChild.transform.childCount; secondChildIdx++)
                {
                    var secondChild = firstChild.transform.GetChild(secondChildIdx).gameObject;
                    WorldPieceActivationExcluder secondExcluder = secondChild.GetComponent<WorldPieceActivationExcluder>();
                    if (secondExcluder != null)
                    {
                        continue;
                    }
                    secondChild.SetActive(true);
                }
                firstChild.SetActive(true);
            }

            root.SetActive(true);

            List<IActivateWorldReceiver> receivers;
            if (activateReceivers.TryGetValue(root, out receivers))
            {
                for (int j = 0; j < receivers.Count; j++)
                {
                    var activateReceiver = receivers[j];
                    activateReceiver.Activate(this);
                }
            }
        }

        activatingState = ActivationState.Activated;
    }

    /// <summary>
    /// Acts only on a Loaded and Activated piece, and hands the work to a coroutine so it spreads
    /// over frames.
    /// </summary>
    void Inactivate(bool firstDeactivation)
    {
        if (!IsLoaded)
        {
            return;
        }
        if (!IsActivated)
        {
            return;
        }
        if (IsInactivating)
        {
            return;
        }
        if (IsInactivated)
        {
            return;
        }

        timing.RunCoroutineOnInstance(DeferredInactivation(firstDeactivation));
    }

    /// <summary>
    /// For each root, first calls its inactivate receivers at most one per step, then disables its
    /// children one per frame, then the root with no yield. When firstDeactivation is false, each
    /// child's grandchildren are disabled one per frame first. Example: 3 children with 4
    /// grandchildren each take 15 yields instead of 3. Destroyed roots are skipped here, not
    /// removed.
    /// </summary>
    System.Collections.Generic.IEnumerator<float> DeferredInactivation(bool firstDeactivation)
    {
        activatingState = ActivationState.Inactivating;

        var inactivationsThisFrame = 0;

        for (int rootIndex = 0; rootIndex < roots.Count; rootIndex++)
        {
            GameObject root = roots[rootIndex];
            if (root == null)
            {
                continue;
            }

            List<IInactivateWorldReceiver> receivers;
            if (inactivateReceivers.TryGetValue(root, out receivers))
            {
                int receiverIndex = 0;

                while (receiverIndex < receivers.Count)
                {
                    IInactivateWorldReceiver inactivateReceiver = receivers[receiverIndex];
                    // The first receiver runs at once, and each later one waits a frame first.
                    if (inactivationsThisFrame > 0)
                    {
                        yield return 0f;
                        inactivationsThisFrame = 0;
                    }
                    inactivateReceiver.Inactivate(this);
                    inactivationsThisFrame++;
                    receiverIndex++;
                }
            }

            // Excluded children keep their own active flag, though disabling the root below still
            // makes them inactive in the hierarchy.
            for (int firstChildIdx = 0; firstChildIdx < root.transform.childCount; firstChildIdx++)
            {
                var firstChild = root.transform.GetChild(firstChildIdx).gameObject;
                WorldPieceActivationExcluder firstExcluder = firstChild.GetComponent<WorldPieceActivationExcluder>();
                if (firstExcluder != null)
                {
                    continue;
                }
                if (!firstDeactivation)
                {
                    for (int secondChildIdx = 0; secondChildIdx < firstChild.transform.childCount; secondChildIdx++)
                    {
                        var secondChild = firstChild.transform.GetChild(secondChildIdx).gameObject;
                        WorldPieceActivationExcluder secondExcluder = secondChild.GetComponent<WorldPieceActivationExcluder>();
                        if (secondExcluder != null)
                        {
                            continue;
                        }
                        var stopWatch = new System.Diagnostics.Stopwatch();
                        stopWatch.Start();
                        secondChild.SetActive(false);
                        stopWatch.Stop();
                        // Logs any single deactivation that takes longer than 50 ms.
                        if (stopWatch.Elapsed.TotalSeconds > 50f / 1000f)
                        {
                            Logger.Log($"{secondChild.name} in Scene: {scenePath} took {stopWatch.Elapsed.TotalSeconds} to deactivate.");
                        }
                        yield return 0f;
                    }
                }

                var firstChildStopWatch = new System.Diagnostics.Stopwatch();
                firstChildStopWatch.Start();
                firstChild.SetActive(false);
                firstChildStopWatch.Stop();
                if (firstChildStopWatch.Elapsed.TotalSeconds > 50f / 1000f)
                {
                    Logger.Log($"{firstChild.name} in Scene: {scenePath} took {firstChildStopWatch.Elapsed.TotalSeconds} to deactivate.");
                }
                yield return 0f;
            }

            root.SetActive(false);
        }

        activatingState = ActivationState.Inactivated;
    }

    /// <summary>
    /// Returns the first gathered scene path that contains name + ".unity", or name unchanged if
    /// none matches. The match is a substring test, so "forest" would also match a path ending in
    /// "darkforest.unity" if that path came first.
    /// </summary>
    string GetSceneNameToLoad(string name)
    {
        var fullName = name + ".unity";
        foreach (var assetBundleName in assetBundleNames)
        {
            if (assetBundleName.Contains(fullName))
            {
                return assetBundleName;
            }
        }
        return name;
    }

    /// <summary>
    /// Starts an additive async load unless the piece is already Loading or Loaded. The piece stays
    /// Loading until OnSceneLoaded matches its scene.
    /// </summary>
    private void Load()
    {
        if (IsLoading)
        {
            return;
        }
        if (IsLoaded)
        {
            return;
        }

        var sceneName = this.GetSceneNameToLoad(this.scenePath);

        loadingState = LoadState.Loading;
        loadOperation = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);

        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    /// <summary>
    /// Unloads the scene recorded by FinalizeLoading, and does nothing while quitting, when already
    /// Unloading or Unloaded, or without a valid scene. The state becomes Unloaded in the Done
    /// callback.
    /// </summary>
    void Unload()
    {
        if (applicationIsQuitting)
        {
            return;
        }
        if (IsUnloading)
        {
            return;
        }
        if (IsUnloaded)
        {
            return;
        }

        if (!loadedScene.IsValid())
        {
            return;
        }

        loadingState = LoadState.Unloading;
        this.RunCoroutine(DoUnloadScene(loadedScene))
            .Done(() =>
            {
                loadingState = LoadState.Unloaded;
            });
    }

    /// <summary>
    /// Yielding the AsyncOperation makes the coroutine wait until the unload completes.
    /// </summary>
    System.Collections.IEnumerator DoUnloadScene(Scene scene)
    {
        yield return SceneManager.UnloadSceneAsync(scene);
    }

    /// <summary>
    /// Every subscribed piece receives each sceneLoaded event, so scenePath must equal the scene's
    /// name for a match. Unsubscribing on the match stops later loads from reaching this piece.
    /// </summary>
    void OnSceneLoaded(Scene scene, LoadSceneMode loadSceneMode)
    {
        if (scenePath.Equals(scene.name))
        {
            SceneManager.sceneLoaded -= OnSceneLoaded;
            timing.RunCoroutineOnInstance(FinalizeLoading(scene));
        }
    }

    /// <summary>
    /// Waits until the scene reports loaded plus one more frame. Roots and receivers are ready
    /// before the state becomes Loaded, so code that sees Loaded can use them. The closing
    /// deactivation skips grandchildren.
    /// </summary>
    IEnumerator<float> FinalizeLoading(Scene scene)
    {
        while (!scene.isLoaded)
        {
            yield return 0f;
        }
        yield return 0f;
        if (roots == null)
        {
            roots = new List<GameObject>(scene.rootCount + 1);
        }
        roots.Clear();
        scene.GetRootGameObjects(roots);
        FindReceivers();
        loadedScene = scene;
        loadingState = LoadState.Loaded;
        Inactivate(firstDeactivation: true);
    }

    /// <summary>
    /// Searches include inactive objects, so receivers under disabled children are found too.
    /// </summary>
    void FindReceivers()
    {
        activateReceivers.Clear();
        inactivateReceivers.Clear();
        for (int i = 0; i < roots.Count; i++)
        {
            GameObject root = roots[i];
            var activateReceiversOnRoot = root.GetComponentsInChildren<IActivateWorldReceiver>(true).ToList();
            if (activateReceiversOnRoot.Count > 0)
            {
                activateReceivers.Add(root, activateReceiversOnRoot);
            }

            var inactivateReceiversOnRoot = root.GetComponentsInChildren<IInactivateWorldReceiver>(true).ToList();
            if (inactivateReceiversOnRoot.Count > 0)
            {
                inactivateReceivers.Add(root, inactivateReceiversOnRoot);
            }
        }
    }

    /// <summary>
    /// Set once by OnApplicationQuit; from then on Unload does nothing.
    /// </summary>
    private bool applicationIsQuitting;
    void OnApplicationQuit()
    {
        applicationIsQuitting = true;
    }

    /// <summary>
    /// Draws Bounds faintly, and OnDrawGizmosSelected draws it more strongly; both restore the
    /// previous gizmo color.
    /// </summary>
    void OnDrawGizmos()
    {
        var oldColor = Gizmos.color;

        Gizmos.color = Color.black.Alpha(0.3f);
        Gizmos.DrawWireCube(Bounds.center, Bounds.size);

        Gizmos.color = oldColor;
    }

    void OnDrawGizmosSelected()
    {
        var oldColor = Gizmos.color;

        Gizmos.color = Color.black.Alpha(0.8f);
        Gizmos.DrawWireCube(Bounds.center, Bounds.size);

        Gizmos.color = oldColor;
    }
}
/// <summary>
/// Marker: a root's child or grandchild carrying this is left untouched by Activate and
/// DeferredInactivation.
/// </summary>
public class WorldPieceActivationExcluder : MonoBehaviour
{
}
