/*
 * Mirrors CLog's entries into the attached Text, keeping a rolling history whose summed entry
 * lengths stay within MAX_LENGTH_PER_TEXT. OnLog drops the oldest entries when a new one would not
 * fit, then appends it and marks the text dirty. Update rebuilds the text from every stored entry,
 * at most once per REPAINT_FREQUENCY seconds. OnClear empties the history and the text at once.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handles listing output to the debug console along with its history
/// </summary>
public class CLogOutput : MonoBehaviour
{
    const int MAX_LENGTH_PER_TEXT = 8191;
    const float REPAINT_FREQUENCY = 0.1f;

    List<CLogEntry> entries; //Store all entries length in char to determine if it can raise MAX_LENGTH_PER_TEXT
    Text textField;
    int currentLength;
    bool isDirty;

    float lastRepaint;

    public void Start()
    {
        textField = GetComponent<Text>();
        entries = new List<CLogEntry>();

        Singleton<CLog>.Instance.OnLog += OnLog;
        Singleton<CLog>.Instance.OnClear += OnClear;
    }

    public void OnDestroy()
    {
        // The console may already be gone when the application quits.
        if (Singleton<CLog>.Instance != null)
        {
            Singleton<CLog>.Instance.OnLog -= OnLog;
            Singleton<CLog>.Instance.OnClear -= OnClear;
        }
    }

    public void Update()
    {
        // Real time keeps throttled repaints running even when the game's time scale is paused.
        if (isDirty && Time.realtimeSinceStartup > (lastRepaint + REPAINT_FREQUENCY))
        {
            UpdateTextField();
            lastRepaint = Time.realtimeSinceStartup;
            isDirty = false;
        }
    }

    void OnClear()
    {
        entries.Clear();
        currentLength = 0;
        // The text is emptied directly below, so any pending repaint is dropped.
        isDirty = false;
        textField.text = string.Empty;
    }

    void OnLog(CLogEntry entry)
    {
        if ((currentLength + entry.length) > MAX_LENGTH_PER_TEXT)
        {
            RemoveEntriesToFit(entry.length);
        }

        AddEntry(entry);
        isDirty = true;
    }

    void RemoveEntriesToFit(int neededLength)
    {
        int removeAmount = 0;
        int removedLength = 0;

        // Takes entries from the front until their lengths cover neededLength or none remain.
        // Example: lengths 40, 30 and 50 with neededLength 60 remove the first two, freeing 70.
        while (removedLength < neededLength && Extensions.ValidAsIndex(removeAmount, entries.Count))
        {
            removedLength += entries[removeAmount].length;
            removeAmount++;
        }

        entries.RemoveRange(0, removeAmount);
        currentLength -= removedLength;
    }

    void AddEntry(CLogEntry entry)
    {
        entries.Add(entry);
        currentLength += entry.length;
    }

    void UpdateTextField()
    {
        StringBuilder builder = new StringBuilder();

        for (int i = 0; i < entries.Count; i++)
        {
            builder.AppendLine(entries[i].text);
        }

        textField.text = builder.ToString();
    }
}
