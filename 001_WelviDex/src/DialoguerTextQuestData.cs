/*
 * Carries the text, window settings and parallel per-choice quest arrays for one text phase. Each
 * read of Choices filters the choices against the current quest state and rebuilds OutMap. OutMap
 * maps a shown position back to the index in the stored arrays, and GetOut reads that map, so
 * Choices must be read before GetOut. Text fills variables into RawText on first read and keeps
 * the result.
 */
using System.Collections.Generic;
using DialoguerEditor;
using UnityEngine;

public struct DialoguerTextQuestData : IDialoguerTextData {

    public string RawText { get; private set; }

    public string Theme { get; private set; }

    public bool NewWindow { get; private set; }

    public string Name { get; private set; }

    public string Portrait { get; private set; }

    public string Metadata { get; private set; }

    public string Audio { get; private set; }

    public float AudioDelay { get; private set; }

    public Rect Rect { get; private set; }

    /// <summary>
    /// Kept private so outside reads always go through the quest filter in GetChoices.
    /// </summary>
    private string[] choices;
    public string[] Choices {
        get { return GetChoices(); }
    }

    public DialogueEditorQuestTypes[] QuestTypes { get; private set; }

    public Quest.QuestStatus[] QuestStatuses { get; private set; }

    public string[] QuestNames { get; private set; }

    public string[] GraphNames { get; private set; }

    /// <summary>
    /// A Dictionary is a reference type, so every copy of this struct shares one map.
    /// </summary>
    private Dictionary<int, int> OutMap;

    public bool IsLocalized { get; private set; }

    public DialoguerTextQuestData(string text, string themeName,
                         bool newWindow, string name, string portrait, string metadata, string audio, float audioDelay, Rect rect,
                         List<string> choices, List<DialogueEditorQuestTypes> questTypes, List<Quest.QuestStatus> questStatuses, List<string> questNames, List<string> graphNames, bool isLocalized)
        : this() {

        this.RawText = text;
        this.Theme = themeName;
        this.IsLocalized = isLocalized;
        this.Rect = rect;
        this.AudioDelay = audioDelay;
        this.Audio = audio;
        this.Metadata = metadata;
        this.Portrait = portrait;
        this.Name = name;
        this.NewWindow = newWindow;
        this.Theme = themeName;

        // Must be created here, because GetChoices calls Clear on it and a defaulted struct would
        // leave it null.
        this.OutMap = new Dictionary<int, int>();
        this.QuestTypes = Clone<DialogueEditorQuestTypes>(questTypes);
        this.QuestStatuses = Clone<Quest.QuestStatus>(questStatuses);
        this.QuestNames = Clone<string>(questNames);
        this.GraphNames = Clone<string>(graphNames);
        this.choices = Clone<string>(choices);
        // Null marks the substituted text as not yet computed.
        this._cachedText = null;
    }

    /// <summary>
    /// A null list stays null; otherwise the result is a new array, so later changes to the
    /// caller's list do not reach this data.
    /// </summary>
    private T[] Clone<T>(List<T> original) {
        if (original == null) return null;
        T[] lOut = original.ToArray();
        return lOut.Clone() as T[];
    }

    /// <summary>
    /// Throws KeyNotFoundException for a position that was not shown in the last Choices read.
    /// </summary>
    public int GetOut(int index) {
        return OutMap[index];
    }

    /// <summary>
    /// For example, with choices [A, B, C] where A's Condition fails and B's status matches, output
    /// is [B, C] and OutMap is {0→1, 1→2}; entries of any other quest type are dropped, even at the
    /// last index, and QuestTypes must be at least as long as choices.
    /// </summary>
    string[] GetChoices() {
        if (choices == null) return null;
        List<string> output = new List<string>();
        OutMap.Clear();
            for (int i = 0; i < choices.Length; i++) {
                DialogueEditorQuestTypes t = QuestTypes[i];
                if (t == DialogueEditorQuestTypes.QuestStatus) {
                    string name = QuestNames[i];
                    Quest.QuestStatus status = QuestStatuses[i];

                    // The last choice skips the check, so it serves as the fallback when nothing
                    // else matches.
                    if (i == choices.Length - 1 || this.Match(name, status)) {
                        output.Add(choices[i]);
                        OutMap.Add(output.Count - 1, i);
                    }
                }
                else if (t == DialogueEditorQuestTypes.Condition) { // Are you on the Quest?
                    string name = QuestNames[i];
                    string gName = GraphNames[i];
                    // gName is passed as the graph name and name as the quest name, the order the
                    // first Match overload expects.
                    if (i == choices.Length - 1  || this.Match(gName, name))
                    {
                        output.Add(choices[i]);
                        OutMap.Add(output.Count - 1, i);
                    }
                }
            }
        return output.ToArray();
    }

    bool Match(string graphName, string questName) {
        return Quests.QuestManager.IsOn(graphName, questName);
    }

    bool Match(string questName, Quest.QuestStatus status) {
        return Quests.QuestManager.IsQuest(questName, status);
    }

    string _cachedText;
    /// <summary>
    /// Because this is a struct, the cached value stays only in the instance on which the getter
    /// runs.
    /// </summary>
    public string Text {
        get {
            if (_cachedText == null) _cachedText = DialoguerUtils.insertTextPhaseStringVariables(RawText);
            return _cachedText;
        }
    }

    public bool usingPositionRect {
        // An all-zero rect means no custom window position was set.
        get { return !(Rect.x == 0.0f && Rect.y == 0.0f && Rect.width == 0.0f && Rect.height == 0.0f); }
    }

    public DialoguerTextPhaseType WindowType {
        // Reading Choices here runs the quest filter and rebuilds OutMap as a side effect.
        get { return (Choices == null) ? DialoguerTextPhaseType.DIALOGUER_WINDOW : DialoguerTextPhaseType.CHOICE_WINDOW; }
    }

    /**
     * Debugging info
     */
    public override string ToString() {
        // Leaves out the choices and quest arrays.
        return "\nTheme ID: " + Theme +
            "\nNew Window: " + NewWindow +
            "\nName: " + Name +
            "\nPortrait: " + Portrait +
            "\nMetadata: " + Metadata +
            "\nAudio Clip: " + Audio +
            "\nAudio Delay: " + AudioDelay +
            "\nRect: " + Rect +
            "\nRaw Text: " + RawText;
    }
}
