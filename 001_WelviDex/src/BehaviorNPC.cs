/*
 * Extends SpeakingNPC's Interact so that it also notifies a Behavior Designer tree: it sends
 * behaviorStartTalkEvent when a dialogue starts and behaviorEndTalkEvent before the base finish
 * handling. Compared with SpeakingNPC, it turns the NPC toward the player only when the player is
 * behind it. It places the AimIK target at the player's head once rather than tracking it, and
 * fades the IK weight to 1 instead of ikWeightTarget. It also doesn't fire the speaking animation
 * triggers or hook OnTextPhase.
 */
using BehaviorDesigner.Runtime;
using DarkTonic.MasterAudio;
using WelviDex.Extensions;
using Quests;
using RootMotion.FinalIK;
using UnityEngine;
using UnityEngine.Events;
using WellFired;

public class BehaviorNPC : SpeakingNPC
{
    // VARIABLES ---------------------------------------------------------------

    #region Exposed To Inspector

    [SerializeField]
    private string behaviorEndTalkEvent = string.Empty;
    [SerializeField]
    private BehaviorTree behavior;
    [SerializeField]
    private string behaviorStartTalkEvent = string.Empty;

    #endregion

    // METHODS -----------------------------------------------------------------

    public override void Interact()
    {
        // Blocks re-entry while speaking and for two frames after a dialogue finished: if
        // DialogueFinishedCallback ran on frame 100, calls on frames 100 to 102 return and frame
        // 103 proceeds.
        if (this.isSpeaking || this.lastEndInteractFrame + 2 >= Time.frameCount)
        {
            return;
        }
        DialoguerDialogues? dialogue;
        if (EvaluateOptions(out dialogue) && dialogue != null)
        {
            // The player's current ChangeStateAllowed is saved so that Reset restores it instead
            // of forcing it on.
            this.allowChangeOfState = Player.Instance.ChangeStateAllowed;
            Player.Instance.AllowChangeOfState(false);
            Player.Instance.AllowInput = false;
            Player.Instance.JumpAbility.Lock();
            Player.Instance.LanternAbility.Lock();
            Player.Instance.ResetVelocity();
            Player.Instance.IKLookAt(this.HeadPosition);

            MecanimUtility.BlendLayer(Player.Instance.HumanFormSet.AnimatorReference, Player.ANIMLAYER_HUMAN_FULLBODY, 0,
                1, 0.25f);
            Player.Instance.HumanFormSet.AnimatorReference.Play("Dialogue", Player.ANIMLAYER_HUMAN_FULLBODY);

            if (this.behavior != null)
            {
                this.behavior.SendEvent(this.behaviorStartTalkEvent);
            }

            // Set rotation towards the player
            Vector3 dirTowardsPlayer =
                (Player.Instance.CachedTransform.position - this.CachedTransform.position)
                    .Horizontal().normalized;
            // A negative dot means the player is more than 90 degrees off the NPC's forward. A
            // player directly behind gives -1 and the NPC turns over 0.5 seconds; a player exactly
            // to the side gives 0 and no turn.
            float dot = Vector3.Dot(this.CachedTransform.forward, dirTowardsPlayer);
            if (dot < 0)
            {
                Quaternion lookRot = Quaternion.LookRotation(dirTowardsPlayer, Vector3.up);
                StartCoroutine(this.CachedTransform.Rotate(this.CachedTransform.rotation,
                    lookRot, 0.5f));
            }

            if (this.aimIK != null)
            {
                this.lookAtTransform.position = Player.Instance.HeadPosition;
                StartCoroutine(this.aimIK.GetIKSolver().FadeIKWeight(0, 1, 0.45f));
            }

            if (this.useCameraLocation)
            {
                CameraController.Instance.CurrentMode = CameraController.Mode.Manual;
                CameraController.Instance.TakesInput = false;
                // Saved before the camera moves, so that Reset can return the camera to this spot.
                this.startCameraLocation =
                    new CameraLocation(
                        CameraController.Instance.CachedTransform.position,
                        CameraController.Instance.CachedTransform.forward);

                CameraController.Instance.Set(this.cameraLocation, 1f);
            }

            if (this.audioGroupName != string.Empty)
            {
                MasterAudio.PlaySound3DAtTransformAndForget(this.audioGroupName,
                    this.CachedTransform);
            }

            this.onStartedTalking.Invoke();

            // OnStarted runs before StartDialogue so the end events are subscribed before the
            // dialogue can end.
            OnStarted();
            Dialoguer.StartDialogue(dialogue.Value, DialogueFinishedCallback);

            this.isSpeaking = true;

            StartCoroutine(Player.Instance.CachedTransform.Rotate(
                Player.Instance.CachedTransform.rotation,
                Quaternion.LookRotation(
                    (this.CachedTransform.position -
                     Player.Instance.CachedTransform.position)
                        .Horizontal().normalized, Vector3.up), 0.5f));
        }
    }

    protected override void DialogueFinishedCallback()
    {
        if (this.behavior != null)
        {
            // Sent before the base handling, so the tree hears of the end before the player's
            // restoration starts.
            this.behavior.SendEvent(this.behaviorEndTalkEvent);
        }

        base.DialogueFinishedCallback();
    }
}
