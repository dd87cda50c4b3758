/*
 * Tracks the USSequencer cutscenes that are playing in one static list and offers start, skip and
 * clear over it. StartCinematic subscribes PlaybackFinished, plays the sequence and then adds it
 * to the list. When the sequencer reports its finish, the handler removes it, recomputes IsPlaying
 * from the remaining count and raises OnCinemaStopped. The skippable flag is shared, and each
 * start overwrites it, so it reflects the most recently started sequence.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WellFired;

public static class Cinema
{
    private static List<USSequencer> currentSequences = new List<USSequencer>();

    private static bool isSkippable;


    public static event Action<USSequencer> OnCinemaStarted;

    public static event Action<USSequencer> OnCinemaStopped;

    public static bool IsPlaying { get; private set; }


    public static bool StartCinematic(USSequencer sequence, bool skippable = true)
    {
        // A null sequence, or one still in the list, is rejected with false, so a tracked sequence
        // is not added twice.
        if(sequence == null || IsAlreadyPlaying(sequence)) {
            return false;
        }

        sequence.PlaybackFinished += PlaybackFinished;
        sequence.Play();
        currentSequences.Add(sequence);
        isSkippable = skippable;
        IsPlaying = true;
        RaiseOnCinemaStarted(sequence);
        return true;
    }

    private static bool IsAlreadyPlaying(USSequencer sequence)
    {
        return currentSequences.Contains(sequence);
    }

    private static void PlaybackFinished(USSequencer sequence) {
        currentSequences.Remove(sequence);
        // IsPlaying stays true while any other started sequence is still tracked.
        IsPlaying = !(currentSequences.Count == 0);
        RaiseOnCinemaStopped(sequence);
    }

    /// <summary>
    /// Drops tracking without stopping the sequences, unsubscribing handlers or raising
    /// OnCinemaStopped.
    /// </summary>
    public static void Clear() {
        currentSequences.Clear();
        IsPlaying = false;
    }

    /// <summary>
    /// Sends every tracked sequence to its end when the current cinematics are skippable, so that
    /// their normal finish follows; returns whether it skipped.
    /// </summary>
    public static bool SkipCurrent() {
        if(currentSequences.Count == 0 || !isSkippable) {
            return false;
        }

        // Iterates a copy, because reaching the end may raise PlaybackFinished, which removes
        // entries from the list during the loop.
        foreach(USSequencer sequence in currentSequences.ToArray()) {
            sequence.SetPlaybackTime(sequence.Duration);
        }
        return true;
    }

    private static void RaiseOnCinemaStarted(USSequencer obj) {
        if(OnCinemaStarted != null) {
            OnCinemaStarted(obj);
        }
    }

    private static void RaiseOnCinemaStopped(USSequencer obj) {
        if(OnCinemaStopped != null) {
            OnCinemaStopped(obj);
        }
    }
}
