/*
 * Runs a dialogue while switching cutscene sequences on cue: each text phase whose metadata has a
 * "cs" entry plays the DialogueSequence with that key and stops the one before. Interact locks the
 * Player found on the interacting object, can hide it, turns it toward the NPC and starts the
 * dialogue. When the dialogue finishes, the running sequence is stopped and Reset restores the
 * player at the end of the frame.
 */
using System;
using System.Collections;
using DarkTonic.MasterAudio;
using WelviDex.Extensions;
using Interactions;
using UnityEngine;
using WellFired;

[Serializable]
public class CinematicNPC : AbstractNPC
{
    // VARIABLES ---------------------------------------------------------------

    #region Exposed To Inspector

    [SerializeField]
    private DialogueSequence[] cameraSequences;
    [SerializeField]
    private bool hidePlayerOnInteract;
    [SerializeField]
    protected string audioGroupName;

    #endregion

    private USSequencer currentSequence;
    [SerializeField]
    private bool showPlayerAfterInteract = true;
    private bool allowChangeOfState;

    // METHODS -----------------------------------------------------------------

    public override void Interact()
    {
        if (this.isSpeaking)
        {
            return;
        }
        DialoguerDialogues? dialogue;
        if (EvaluateOptions(out dialogue) && dialogue != null)
        {
            this.allowChangeOfState = Player.Instance.ChangeStateAllowed;
            // Uses the object recorded by AddInteract, so an interaction must have been added
            // first; if that object has no Player component, the locking and turning are skipped.
            Player p = this.InteractingWithGameObject.GetComponent<Player>();
            if (p != null)
            {
                p.AllowChangeOfState(false);
                p.AllowInput = false;
                p.JumpAbility.Lock();
                p.ResetVelocity();
                if (this.hidePlayerOnInteract)
                {
                    p.SetRenderers(false, false, false);
                }

                StartCoroutine(p.CachedTransform.Rotate(p.CachedTransform.rotation,
                    Quaternion.LookRotation(
                        (this.CachedTransform.position - p.CachedTransform.position)
                            .Horizontal().normalized, Vector3.up), 0.5f));
            }

            if (this.audioGroupName != string.Empty)
            {
                MasterAudio.PlaySound3DAtTransformAndForget(this.audioGroupName,
                    this.transform);
            }

            OnStarted();
            Dialoguer.StartDialogue(dialogue.Value, DialogueFinishedCallback);

            this.isSpeaking = true;
        }
    }

    protected override void OnStarted()
    {
        // Hooked in OnStarted, which Interact calls before StartDialogue, so the first text phase
        // already reaches OnTextPhase.
        Dialoguer.events.onTextPhase += OnTextPhase;

        base.OnStarted();
    }

    protected override void OnEnded()
    {
        Dialoguer.events.onTextPhase -= OnTextPhase;

        base.OnEnded();
    }

    private void OnTextPhase(IDialoguerTextData data)
    {
        string key;
        USSequencer sequence;
        if (DialoguerMetadataParser.Parse(data.Metadata, "cs", out key) &&
            this.GetSequence(key, out sequence))
        {
            // Only one sequence plays at a time, and the new one is started at a playback time of
            // 0.01 seconds; a phase without a matching key leaves the current sequence running.
            if (this.currentSequence != null)
            {
                this.currentSequence.Stop();
            }
            this.currentSequence = sequence;
            this.currentSequence.Play();
            this.currentSequence.SetPlaybackTime(0.01f);
        }
    }

    private bool GetSequence(string key, out USSequencer sequence)
    {
        sequence = null;

        // Linear search; with duplicate keys, the first entry wins.
        for (int i = 0; i < this.cameraSequences.Length; i++)
        {
            if (key == this.cameraSequences[i].MetadataKey)
            {
                sequence = this.cameraSequences[i].Sequence;
                return true;
            }
        }
        return false;
    }

    private void DialogueFinishedCallback()
    {
        // Removing the handler again after OnEnded has already removed it is harmless, because
        // removing an absent delegate does nothing.
        Dialoguer.events.onTextPhase -= OnTextPhase;
        if (this.currentSequence != null)
        {
            this.currentSequence.Stop();
            this.currentSequence = null;
        }
        StartCoroutine(Reset());
    }

    private IEnumerator Reset()
    {
        // Restoration waits until the end of the frame, then unlocks the player's state, input and
        // abilities and clears isSpeaking, which lets Interact run again.
        yield return new WaitForEndOfFrame();

        Player.Instance.AllowChangeOfState(this.allowChangeOfState);
        Player.Instance.AllowInput = true;
        Player.Instance.JumpAbility.Unlock();
        Player.Instance.LanternAbility.Unlock();
        if (this.showPlayerAfterInteract)
        {
            Player.Instance.SetRenderers(true, false, true);
        }
        this.isSpeaking = false;
    }
}
