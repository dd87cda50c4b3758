/*
 * Tracks which areas are locked and which are unlocked by keeping each area in one of two
 * dictionaries keyed by Name, and moves that state to and from a FlatBuffers game save. Areas
 * passed in as arrays are copied, so exploring flips the stored copy's flag and moves it between
 * dictionaries without altering the caller's objects. The merging constructor starts from one set
 * and overlays a second, whose same-named entries win; the save constructor rebuilds areas from
 * each flat entry's identifier and state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WelviDex.Storage;
using Google.FlatBuffers;
using UnityEngine;
using AER;
using Object = UnityEngine.Object;

public class AreaData : IFlatSavable<AreaData> {

    /// <summary>
    /// A name sits in only one of these two dictionaries. Explore and Merge move entries so that
    /// the split matches each stored Area's Unlocked flag.
    /// </summary>
    private Dictionary<string, Area> lockedAreas;
    private Dictionary<string, Area> unlockedAreas;

    /// <summary>
    /// Builds a fresh dictionary on every read. Add would throw if a name were in both
    /// dictionaries, which the split rule prevents.
    /// </summary>
    private Dictionary<string, Area> CombinedAreas {
        get {
            Dictionary<string, Area> areas = new Dictionary<string, Area>();
            if (lockedAreas != null) {
                foreach (KeyValuePair<string, Area> pair in lockedAreas) {
                    areas.Add(pair.Key, pair.Value);
                }
            }
            if (unlockedAreas != null) {
                foreach (KeyValuePair<string, Area> pair in unlockedAreas) {
                    areas.Add(pair.Key, pair.Value);
                }
            }
            return areas;
        }
    }

    public Area[] AllAreas {
        // Returns a new array on each read, with locked areas ahead of unlocked ones.
        get { return lockedAreas.Values.Union(unlockedAreas.Values).ToArray(); }
    }

    public AreaData() {
        lockedAreas = new Dictionary<string, Area>();
        unlockedAreas = new Dictionary<string, Area>();
    }

    public AreaData(AreaData data1, AreaData data2) {
        lockedAreas = new Dictionary<string, Area>();
        unlockedAreas = new Dictionary<string, Area>();

        // The grouping done here is redone by Merge, which re-splits every entry by its Unlocked
        // flag.
        for (int i = 0; i < data1.AllAreas.Length; i++) {
            Area area = data1.AllAreas[i].Copy();
            if (area) {
                unlockedAreas.Add(area.Name, area);
            } else {
                lockedAreas.Add(area.Name, area);
            }
        }

        // Entries from data2 replace same-named copies from data1 and are taken by reference
        // rather than copied.
        Merge(data2);
    }

    // Read from Save
    public AreaData(FlatGameSave save) {
        lockedAreas = new Dictionary<string, Area>();
        unlockedAreas = new Dictionary<string, Area>();
        // Null entries are skipped. The saved State becomes Unlocked, and a duplicate identifier
        // in the save makes Dictionary.Add throw.
        for (int i = 0; i < save.AreasLength; i++) {
            FlatArea? areaNullable = save.Areas(i);
            if (!areaNullable.HasValue) continue;
            FlatArea area = areaNullable.Value;

            Area a = Area.Create(area.Identifier, area.State);
            if (a.Unlocked) {
                unlockedAreas.Add(a.Name, a);
            } else {
                lockedAreas.Add(a.Name, a);
            }
        }
    }

    // Create new area data
    public AreaData(Area[] areas) {
        lockedAreas = new Dictionary<string, Area>();
        unlockedAreas = new Dictionary<string, Area>();
        for (int i = 0; i < areas.Length; i++) {
            Area area = areas[i].Copy();
            if (area.Unlocked) {
                unlockedAreas.Add(area.Name, area);
            } else {
                lockedAreas.Add(area.Name, area);
            }
        }
    }

    public bool IsUnlocked(Area area) {
        return unlockedAreas.ContainsKey(area.Name);
    }

    public struct ExploreResult {
        private readonly bool discovery;

        public ExploreResult(bool discovery) {
            this.discovery = discovery;
        }

        public bool Discovery {
            get { return discovery; }
        }
    }

    /// <summary>
    /// Discovery is true when a locked area becomes unlocked now and false when it was already
    /// unlocked. The result is null when the name is in neither dictionary, so callers can ignore
    /// unknown areas. Lookup is by name, so the stored copy gets its flag changed, not the
    /// argument.
    /// </summary>
    public ExploreResult? Explore(Area area) {
        if (lockedAreas.ContainsKey(area.Name)) {
            Area wArea = lockedAreas[area.Name];
            wArea.Unlocked = true;
            lockedAreas.Remove(wArea.Name);
            unlockedAreas.Add(wArea.Name, wArea);
            return new ExploreResult(true);

        } else if (unlockedAreas.ContainsKey(area.Name)) {
            return new ExploreResult(false);
        }

        return null;
    }

    /// <summary>
    /// Entries of with win for shared names, and the result is re-split by each area's flag.
    /// Example: here {A locked, B unlocked} merged with {A unlocked} gives A unlocked (the object
    /// from with) and B unlocked.
    /// </summary>
    public void Merge(AreaData with) {
        Dictionary<string, Area> areas = CombinedAreas;
        foreach (KeyValuePair<string, Area> pair in with.CombinedAreas) {
            if (!areas.ContainsKey(pair.Key)) {
                areas.Add(pair.Key, pair.Value);
            }
            areas[pair.Key] = pair.Value;
        }

        lockedAreas.Clear();
        unlockedAreas.Clear();

        foreach (KeyValuePair<string, Area> pair in areas) {
            if (pair.Value.Unlocked) {
                unlockedAreas.Add(pair.Key, pair.Value);
            } else {
                lockedAreas.Add(pair.Key, pair.Value);
            }
        }
    }

    // IFlatSavable
    public VectorOffset Save(FlatBufferBuilder builder, Save save) {
        Offset<FlatArea>[] areas = new Offset<FlatArea>[AllAreas.Length];

        for (int i = 0; i < AllAreas.Length; i++) {
            Area item = AllAreas[i];
            // The string is created before CreateFlatArea starts its table, because FlatBuffers
            // cannot nest object creation inside an open table.
            StringOffset name = builder.CreateString(item.Name);
            areas[i] = FlatArea.CreateFlatArea(builder, name, item.Unlocked);
        }

        return FlatGameSave.CreateAreasVector(builder, areas);
    }

    /// <summary>
    /// Lists the names under a locked heading and then an unlocked heading, in dictionary
    /// enumeration order.
    /// </summary>
    public override string ToString() {
        System.Text.StringBuilder builder = new StringBuilder();
        builder.AppendLine();
        builder.AppendLine("Locked Areas: ");
        foreach (KeyValuePair<string, Area> pair in lockedAreas) {
            builder.AppendLine(pair.Value.Name);
        }

        builder.AppendLine();
        builder.AppendLine("Unlocked Areas: ");
        foreach (KeyValuePair<string, Area> pair in unlockedAreas) {
            builder.AppendLine(pair.Value.Name);
        }

        return builder.ToString();
    }
}
