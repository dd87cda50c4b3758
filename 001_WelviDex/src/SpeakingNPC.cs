/*
 * Runs a face-to-face conversation. Interact locks the player's state, input and abilities, plays
 * the player's Dialogue animation and turns the player toward the NPC. It also points the NPC's
 * AimIK at the player's head, can move the camera to a fixed spot, fires the speaking trigger and
 * starts the first available dialogue. When Dialoguer finishes, Reset undoes those changes and
 * OnEnded stops the head tracking. Adding, re-adding and removing the interaction also fade the
 * material's _RimLight value, and an NPC with no available option is never offered.
 */
using System.Collections;
using DarkTonic.MasterAudio;
using WelviDex.Extensions;
using JetBrains.Annotations;
using RootMotion.FinalIK;
using UnityEngine;
using UnityEngine.Events;
using WellFired;

public class SpeakingNPC : AbstractNPC
{
    // VARIABLES ---------------------------------------------------------------

    #region Exposed to Inspector

    [SerializeField]
    protected CameraLocation cameraLocation;
    [SerializeField]
    protected RendererMaterial rendererMaterial;
    [SerializeField]
    protected AimIK aimIK;
    [SerializeField]
    private AnimatorTrigger speakingAnimation;
    [SerializeField]
    private AnimatorTrigger stopSpeakingAnimation;
    [SerializeField]
    protected string audioGroupName;
    [SerializeField]
    protected UnityEvent onStartedTalking, onFinishedTalking;
    [SerializeField]
    protected bool useCameraLocation;

    /// <summary>
    /// The AimIK weight is faded up to this value when a dialogue starts and back down from it when
    /// the dialogue ends.
    /// </summary>
    [Range(0, 1), SerializeField]
    protected float ikWeightTarget = 1f;

    #endregion

    /// <summary>
    /// Camera position and forward captured when the dialogue starts; Reset moves the camera back
    /// to it.
    /// </summary>
    protected CameraLocation startCameraLocation;
    protected Transform lookAtTransform;
    private Coroutine lookAtCoroutine;
    protected bool allowChangeOfState;
    /// <summary>
    /// Frame on which the last dialogue finished; Interact refuses to start again within two frames
    /// of it.
    /// </summary>
    protected int lastEndInteractFrame;

    // PROPERTIES --------------------------------------------------------------

    public AnimatorTrigger SpeakingAnimation
    {
        get
        {
            return this.speakingAnimation;
        }
    }

    public AnimatorTrigger StopSpeakingAnimation
    {
        get
        {
            return this.stopSpeakingAnimation;
        }
    }

    // METHODS -----------------------------------------------------------------

    protected override void Start()
    {
        if (this.aimIK != null)
        {
            // The AimIK target is a hidden helper object made here, before base.Start hooks
            // Interact, so lookAtTransform exists whenever aimIK is set.
            var go = new GameObject(this.name + " AimIK LookAt")
            {
                hideFlags = HideFlags.HideInHierarchy
            };
            this.lookAtTransform = go.transform;
            this.aimIK.solver.target = this.lookAtTransform;
        }
        base.Start();
    }

    protected override bool ReAddInteract()
    {
        // With zero available options, nothing is re-added and no rim fade starts.
        if (this.OptionsAvailable() <= 0)
        {
            return false;
        }
        if (base.ReAddInteract())
        {
            Material mat = this.rendererMaterial.GetMaterial();
            if (mat != null)
            {
                // Same rim-light fade as in AddInteract; RemoveInteract runs it with its 0 and 1
                // values swapped.
                StartCoroutine(mat.FadeMaterialFloat("_RimLight", 0, 0, 1, 0.25f));
            }
            return true;
        }
        return false;
    }

    public override bool AddInteract(Interactions.IInteractableCollection collection, GameObject interactingWith)
    {
        // Gating on OptionsAvailable keeps an NPC with nothing to say from being offered at all.
        if (this.OptionsAvailable() <= 0)
        {
            return false;
        }
        bool add = base.AddInteract(collection, interactingWith);
        if (add)
        {
            Material mat = this.rendererMaterial.GetMaterial();
            if (mat != null)
            {
                StartCoroutine(mat.FadeMaterialFloat("_RimLight", 0, 0, 1, 0.25f));
            }
            return true;
        }
        return false;
    }

    public override bool RemoveInteract(Interactions.IInteractableCollection collection)
    {
        bool remove = base.RemoveInteract(collection);
        if (remove)
        {
            Material mat = this.rendererMaterial.GetMaterial();
            if (mat != null)
            {
                StartCoroutine(mat.FadeMaterialFloat("_RimLight", 0, 1, 0, 0.25f));
            }
        }
        return remove;
    }

    public override void Interact()
    {
        // isSpeaking stays true until Reset has restored the player, including its one-second
        // camera delay, so Interact can't restart during that time; the frame check adds a
        // two-frame pause after DialogueFinishedCallback.
        if (this.isSpeaking ||
            this.lastEndInteractFrame + 2 >= Time.frameCount)
        {
            return;
        }
        DialoguerDialogues? dialogue;
        if (this.EvaluateOptions(out dialogue) && dialogue != null)
        {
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

            if (this.aimIK != null)
            {
                // LookAtPlayer keeps the target on the player's head every frame while the IK
                // weight fades from 0 to ikWeightTarget over 0.45 seconds; the handle is kept so
                // that OnEnded can stop the coroutine.
                this.lookAtCoroutine = StartCoroutine(this.LookAtPlayer());
                StartCoroutine(this.aimIK.GetIKSolver().FadeIKWeight(0, this.ikWeightTarget, 0.45f));
            }

            if (this.useCameraLocation)
            {
                CameraController.Instance.CurrentMode = CameraController.Mode.Manual;
                CameraController.Instance.TakesInput = false;
                this.startCameraLocation =
                    new CameraLocation(
                        CameraController.Instance.CachedTransform.position,
                        CameraController.Instance.CachedTransform.forward);

                CameraController.Instance.Set(this.cameraLocation, 1);
            }

            // Clearing the stop trigger first keeps one left over from Reset from firing alongside
            // the speaking trigger.
            this.StopSpeakingAnimation.ResetTrigger();
            this.SpeakingAnimation.SetTrigger();

            if (this.audioGroupName != string.Empty)
            {
                MasterAudio.PlaySound3DAtTransformAndForget(this.audioGroupName,
                    this.CachedTransform);
            }

            this.onStartedTalking.Invoke();

            // OnStarted removes the interaction and hooks the end events before StartDialogue, so
            // even a dialogue that ends instantly still reaches OnEnded.
            OnStarted();
            Dialoguer.events.onTextPhase += OnTextPhase;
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

    protected override void OnEnded()
    {
        // base.OnEnded runs first, re-adding the interaction and raising OnFinishedSpeaking, and
        // then head tracking stops; the IK weight itself is faded out by Reset.
        base.OnEnded();
        Dialoguer.events.onTextPhase -= OnTextPhase;
        if (this.lookAtCoroutine != null)
        {
            this.StopCoroutine(this.lookAtCoroutine);
        }
    }

    private void OnTextPhase(IDialoguerTextData data)
    {
    }

    protected virtual void DialogueFinishedCallback()
    {
        // Virtual so that BehaviorNPC can send its end event before this runs; the frame recorded
        // here feeds the two-frame guard in Interact.
        StartCoroutine(Reset());

        this.lastEndInteractFrame = Time.frameCount;
    }

    private IEnumerator LookAtPlayer()
    {
        // Never ends on its own; only OnEnded's StopCoroutine, or the component itself stopping,
        // ends it.
        while (true)
        {
            this.lookAtTransform.position = Player.Instance.HeadPosition;
            yield return null;
        }
    }

    private IEnumerator Reset()
    {
        // Restoration begins at the end of the frame in which the dialogue finished.
        yield return new WaitForEndOfFrame();
        Player.Instance.IKResetLookAt();
        MecanimUtility.BlendLayer(Player.Instance.HumanFormSet.AnimatorReference, Player.ANIMLAYER_HUMAN_FULLBODY,
            1, 0, 0.25f);

        this.onFinishedTalking.Invoke();

        if (this.useCameraLocation)
        {
            // The camera gets one second to return, and the rest of the restoration waits that
            // same second, so the player stays locked and isSpeaking stays true until the camera
            // arrives. Camera mode and input go back to automatic only in this branch.
            CameraController.Instance.Set(this.startCameraLocation, 1f);
            StartCoroutine(1f.DelayedAction(() =>
            {
                this.isSpeaking = false;
                if (this.aimIK != null)
                {
                    StartCoroutine(this.aimIK.GetIKSolver().FadeIKWeight(this.ikWeightTarget, 0f, 0.45f));
                }
                Player.Instance.AllowChangeOfState(this.allowChangeOfState);
                Player.Instance.AllowInput = true;
                Player.Instance.JumpAbility.Unlock();
                Player.Instance.LanternAbility.Unlock();

                CameraController.Instance.CurrentMode = CameraController.Mode.Automatic;
                CameraController.Instance.TakesInput = true;
            }));
        }
        else
        {
            this.isSpeaking = false;
            if (this.aimIK != null)
            {
                StartCoroutine(this.aimIK.GetIKSolver().FadeIKWeight(this.ikWeightTarget, 0f, 0.45f));
            }
            Player.Instance.AllowChangeOfState(this.allowChangeOfState);
            Player.Instance.AllowInput = true;
            Player.Instance.JumpAbility.Unlock();
            Player.Instance.LanternAbility.Unlock();
        }

        // The animation triggers swap straight away, not after the camera delay.
        this.SpeakingAnimation.ResetTrigger();
        this.StopSpeakingAnimation.SetTrigger();
    }

    public void OnDrawGizmosSelected()
    {
        // Draws the camera spot only when it is used, plus 0.25-unit forward rays from the head
        // point (blue) and feet point (red) to check their placement; the colour is reset to white
        // afterwards.
        if (this.cameraLocation != null && this.useCameraLocation)
        {
            this.cameraLocation.Draw();
        }

        Gizmos.color = Color.blue;
        Gizmos.DrawRay(this.HeadPosition, this.transform.forward * 0.25f);
        Gizmos.color = Color.red;
        Gizmos.DrawRay(this.FeetPosition, this.transform.forward * 0.25f);
        Gizmos.color = Color.white;
    }
}
