/*
 * Chooses which sequence this player runs. In Awake, which Unity calls before Start can autoplay,
 * it assigns the sequence of the first SequencePair whose quest requirement holds.
 */
using UnityEngine;

public class VoidDreamCinemaPlayer : SceneCinemaPlayer {
    [SerializeField]
    private SequencePair[] sequences;
    protected override void Awake() {
        base.Awake();

        for (int i = 0; i < sequences.Length; i++) {
            var seq = sequences[i];
            // GraphAction pairs need IsOn and QuestAction pairs need IsQuest; other modes are
            // accepted as is. Example: [GraphAction off, QuestAction set] picks the second. If
            // nothing matches, the serialized sequence stays.
            if (seq.QuestRequirement.Mode == Quests.QuestReference.QuestMode.GraphAction &&
                !Quests.QuestManager.IsOn(seq.QuestRequirement)) {
                continue;
            }
            if (seq.QuestRequirement.Mode == Quests.QuestReference.QuestMode.QuestAction &&
                !Quests.QuestManager.IsQuest(seq.QuestRequirement)) {
                continue;
            }

            Sequence = seq.Sequence;
            return;
        }
    }
}

/// <summary>
/// A read-only, inspector-filled pairing of a quest requirement with the sequence it unlocks.
/// </summary>
[System.Serializable]
public struct SequencePair {
    [SerializeField]
    private Quests.QuestReference questRequirement;
    public Quests.QuestReference QuestRequirement {
        get {
            return questRequirement;
        }
    }
    
    [SerializeField]
    private WellFired.USSequencer sequence;
    public WellFired.USSequencer Sequence {
        get {
            return sequence;
        }
    }
}
