/*
 * Static holder of the live area-unlock state, connected to the storage service for saving and
 * loading. Reset sets both the default and the live state. It must run before a load completes,
 * because OnLoad merges the saved state over the defaults. Initialize must run before saves or
 * loads reach this class. Unlock asks AreaData to explore an area, counts it for the session,
 * shows a localized notification and raises OnUnlocked.
 */
using System;
using WelviDex.Promises;
using WelviDex.Storage;
using SmartLocalization;
using UnityEngine;

public static class World {

    public struct AreaUnlockedArgs {

        private readonly Area area;
        private readonly int sessionUnlocks;

        public AreaUnlockedArgs(Area area, int sessionUnlocks) {
            this.area = area;
            this.sessionUnlocks = sessionUnlocks;
        }

        public Area Area {
            get { return area; }
        }

        public int SessionUnlocks {
            get { return sessionUnlocks; }
        }
    }

    private static AreaData areaData;
    private static IStorage storage;
    private static int sessionUnlocks;

    private static AreaData defaultAreaData = null;

    public static Area[] AllAreas {
        get { return areaData.AllAreas; }
    }

    public static void Initialize() {
        storage = ServiceLocator.Resolve<IStorage>();
        storage.OnSaveConstruct += OnSaveConstruct;
        // Attaches OnLoad to each load promise, so it runs when that load completes.
        storage.OnStartedLoading += promise => promise.Done(OnLoad);
    }

    public static void Reset(Area[] areas) {
        // Two separate AreaData objects, so unlocks in the live data leave the defaults intact for
        // later merges with a save.
        defaultAreaData = new AreaData(areas);
        areaData = new AreaData(areas);
        sessionUnlocks = 0;
    }

    private static void OnLoad(ISave save) {
        Save wSave = save as Save;
        if (wSave != null) {
            // Saved entries override defaults by name, and areas found only in the defaults keep
            // their default state.
            areaData = new AreaData(defaultAreaData, wSave.AreaData);
        }
    }

    private static void OnSaveConstruct(ISave save) {
        Save wSave = save as Save;
        if (wSave != null) {
            // The save receives the live object itself, not a copy.
            wSave.AreaData = areaData;
        }
    }

    public static bool IsUnlocked(Area area) {
        if (area == null || areaData == null) {
            return false;
        }

        return areaData.IsUnlocked(area);
    }

    public static void Unlock(Area area) {
        AreaData.ExploreResult? exploreResult = areaData.Explore(area);
        if (!exploreResult.HasValue) {
            return;
        }

        // Both a new discovery and an already-unlocked area increment the count; only areas
        // unknown to AreaData return early.
        sessionUnlocks++;
        string areaName = LanguageManager.Instance.GetTextValue(area.Name);
        AreaNotification.NotifyOnEnter(areaName, area.Name, exploreResult.Value.Discovery);
        RaiseOnUnlocked(new AreaUnlockedArgs(area, sessionUnlocks));
    }

    public static event Action<AreaUnlockedArgs> OnUnlocked;
    private static void RaiseOnUnlocked(AreaUnlockedArgs obj) {
        // Copied to a local so that a handler unsubscribing between the null check and the call
        // cannot cause a null invocation.
        var handler = OnUnlocked;
        if (handler != null) handler(obj);
    }
}
