/*
 * Turns a slider interaction into a stream of index changes or -1/+1 steps. Start builds a
 * four-state machine (Idle, Powerup, Running, Powerdown), and Update advances it each frame.
 * StartInteract, registered as the interaction's enter action, arms a one-shot request to power up
 * from Idle or to power down from Running. Powering up locks the player, puts the camera under
 * manual control and plays the lantern pose. While Running, Interact reads the input axis every
 * frame and, throttled by CHANGE_TIME_DELAY, raises onChanged. Powering down reverses the pose,
 * returns the camera and, after exitTime, hands control back.
 */
using UnityEngine;
using UnityEngine.Events;
using WelviDex.Extensions;
using System.Collections;
using DarkTonic.MasterAudio;
using SmartLocalization;

[SelectionBase]
public class IndexSlider : BaseSlider
{
    public enum OutputMode
    {
        Index,
        Delta
    }

    /// <summary>
    /// Minimum seconds between two emitted changes; input arriving sooner is dropped, not queued.
    /// </summary>
    protected const float CHANGE_TIME_DELAY = 0.25f;
    protected const string IDLE_STATE = "Idle";
    protected const string POWERUP_STATE = "Powerup";
    protected const string POWERDOWN_STATE = "Powerdown";
    protected const string RUNNING_STATE = "Running";

    [Header("Specifics")]

    [SerializeField]
    private string powerDownLabelKey;

    [SerializeField]
    private OutputMode output = OutputMode.Index;

    [SerializeField]
    private int maxIndex = 1;

    /// <summary>
    /// Kept within 0..MaxIndex by OnValidate and wrapped by SendIndex; it changes only in Index
    /// output mode.
    /// </summary>
    [SerializeField]
    private int currentIndex;

    [SerializeField]
    protected float enterTime = 0.25f;

    [SerializeField]
    protected float exitTime = 0.25f;

    [SerializeField]
    private float cameraTime = 2.0f;

    [SerializeField]
    private IndexSliderUnityEvent onChanged;

    private State<IndexSlider> root;
    protected StateVisitor<IndexSlider> visitor;

    /// <summary>
    /// Time.time of the last accepted change, read by the throttle in SendIndex and SendDelta.
    /// </summary>
    private float lastChange;

    private CharacterActionSet actionSet;

    private bool powerupTrigger;
    /// <summary>
    /// One-shot latch: reading it returns the stored flag and clears it, so the Idle-to-Powerup
    /// condition consumes a single StartInteract request.
    /// </summary>
    private bool PowerupTrigger { get { if (powerupTrigger) { powerupTrigger = false; return true; } return false; } set { powerupTrigger = value; } }

    private bool powerdownTrigger;
    /// <summary>
    /// The same consuming latch, used for the Running-to-Powerdown transition.
    /// </summary>
    private bool PowerdownTrigger { get { if (powerdownTrigger) { powerdownTrigger = false; return true; } return false; } set { powerdownTrigger = value; } }

    /// <summary>
    /// Copy of enterTime taken in PowerupEnter; PowerupAct compares the time spent in Powerup
    /// against this value.
    /// </summary>
    private float actualEnterTime;

    public int CurrentIndex { get { return currentIndex; } }

    public OutputMode Output { get { return output; } }

    public int MaxIndex { get { return maxIndex; } }

    protected override void Start()
    {
        Interaction.AddEnterAction(StartInteract);

        actionSet = ActionSets.GetSet<CharacterActionSet>();

        // Root holds the four states as children, and the visitor starts in Idle.
        root = new State<IndexSlider>("Root", this);

        State<IndexSlider> idleState = root.AddChild(IDLE_STATE);
        State<IndexSlider> powerupState = root.AddChild(POWERUP_STATE);
        State<IndexSlider> powerdownState = root.AddChild(POWERDOWN_STATE);
        State<IndexSlider> runningState = root.AddChild(RUNNING_STATE);

        // Idle goes to Powerup on a request. Powerup goes to Running through PowerupAct once
        // actualEnterTime has passed. Running goes to Powerdown on a second request. Powerdown
        // goes back to Idle after exitTime seconds.
        idleState.To(powerupState).When(() => PowerupTrigger);
        powerupState.Enter(PowerupEnter).Act(PowerupAct).Exit(PowerupExit);
        runningState.Act(RunningAct);
        runningState.To(powerdownState).When(() => PowerdownTrigger);
        powerdownState.Enter(PowerdownEnter).Exit(PowerdownExit);
        powerdownState.To(idleState).When(() => { return powerdownState.TimeInState >= exitTime; });

        // The visitor is built before base.Start, so it already exists when base start-up logic
        // runs.
        visitor = new StateVisitor<IndexSlider>(root, idleState);

        base.Start();
    }

    protected override void OnPuzzleCompleted(IPuzzleObjective puzzleObjective)
    {
        // A completed puzzle ejects a player who is using the slider, then the base completion
        // handling runs.
        if (visitor.IsInState(RUNNING_STATE))
        {
            visitor.ChangeState(POWERDOWN_STATE);
        }

        base.OnPuzzleCompleted(puzzleObjective);
    }

    private void Update()
    {
        visitor.Update();
    }

    private void PowerupEnter(StateVisitor<IndexSlider> visitor, params string[] args)
    {
        // The current camera location is saved so PowerdownEnter can send the camera back to it.
        startCameraLoc = Singleton<CameraController>.Instance.ToCameraLocation();
        Player.Instance.MovementAllowed = false;
        Player.Instance.SneakingAllowed = false;
        Player.Instance.LanternAbility.Lock();
        Singleton<CameraController>.Instance.CurrentMode = CameraController.Mode.Manual;
        Singleton<CameraController>.Instance.TakesInput = false;
        cameraMovement = Singleton<CameraController>.Instance.Set(CameraLocation, cameraTime);

        if (InteractionElement != null)
        {
            InteractionElement.HidePlate();
        }

        if (DirectionalAssist != null)
        {
            switch (Input)
            {
                case InputDirection.Horizontal:
                    DirectionalAssist.ShowHorizontal();
                    break;
                case InputDirection.Vertical:
                    DirectionalAssist.ShowVertical();
                    break;
            }
        }

        actualEnterTime = enterTime;

        // The target keeps the player's current height and takes only the horizontal position of
        // playerPosition, so the player slides without being lifted or dropped; the move and the
        // turn each take one second.
        Vector3 playerHorizontalPosition = playerPosition.position.Horizontal() + Player.Instance.CachedTransform.position.Vertical();
        StartCoroutine(MovePlayer(Player.Instance.CachedTransform.position, playerHorizontalPosition, 1f));
        StartCoroutine(RotatePlayer(Player.Instance.CachedTransform.rotation, playerPosition.rotation, 1f));
        // With a delay of 0 the coroutine never waits, so the pose starts within this enter call.
        StartCoroutine(PowerupFeedback(0f));
    }

    private void PowerupAct(StateVisitor<IndexSlider> visitor)
    {
        // Example: with enterTime 0.25 the slider turns to Running on the first update at least
        // 0.25 s into Powerup; until then RunningAct does not drive Interact.
        if (visitor.CurrentState.TimeInState >= actualEnterTime)
        {
            visitor.ChangeState(RUNNING_STATE);
        }
    }

    private void PowerupExit(StateVisitor<IndexSlider> visitor)
    {
        // Relabels the plate with the localized power-down text, which stays up for the whole
        // Running state.
        if (InteractionElement != null)
        {
            string powerDownLabel = LocalizationUtility.Translate(powerDownLabelKey);
            InteractionElement.ShowPlate(powerDownLabel);
        }
    }

    private void PowerdownEnter(StateVisitor<IndexSlider> visitor, params string[] args)
    {
        // Reverses PowerupFeedback: the full-body layer weight blends 1 to 0, the lantern layer 0
        // to 1, and the right-hand effector and arm-chain IK weights blend back up.
        Player.Instance.LanternWrapper.Lantern.AnimatorReference.SetTrigger("Unfreeze");
        Player.Instance.HumanFormSet.AnimatorReference.Play("Lantern Activator Stop", Player.ANIMLAYER_HUMAN_FULLBODY);
        MecanimUtility.BlendLayer(Player.Instance.HumanFormSet.AnimatorReference, Player.ANIMLAYER_HUMAN_FULLBODY, 1.0f, 0.0f, 0.4f, 0.5f);
        MecanimUtility.BlendLayer(Player.Instance.HumanFormSet.AnimatorReference, Player.ANIMLAYER_HUMAN_WIELDLANTERN, 0.0f, 1.0f, 0.4f, 0.5f);
        IKUtility.BlendEffectorWeightLocked(
            gameObject, Player.Instance.IkContainer.Ik.solver.rightHandEffector, 0f, 0.6f, 0.4f, 0.5f
        );
        IKUtility.BlendChainWeightLocked(
            gameObject, Player.Instance.IkContainer.Ik.solver.rightArmChain, 0f, 1f, 0.4f, 0.5f
        );

        // The camera move started in PowerupEnter is interrupted before the return move. The
        // return takes exitTime seconds, the same time Powerdown waits before going Idle.
        cameraMovement.Interrupt();
        Singleton<CameraController>.Instance.Set(startCameraLoc, exitTime);

        if (InteractionElement != null)
        {
            InteractionElement.HidePlate();
        }

        if (DirectionalAssist != null)
        {
            DirectionalAssist.Hide(0.5f);
        }
    }

    private void PowerdownExit(StateVisitor<IndexSlider> visitor)
    {
        Singleton<CameraController>.Instance.CurrentMode = CameraController.Mode.Automatic;
        Singleton<CameraController>.Instance.TakesInput = true;
        Player.Instance.MovementAllowed = true;
        Player.Instance.SneakingAllowed = true;
        Player.Instance.LanternAbility.Unlock();

        // The prompt reappears only if the trigger is still available.
        if (InteractionElement != null && Availability == InteractableTrigger.TriggerAvailability.Available)
        {
            InteractionElement.ShowPlate(Interaction.Act);
        }
    }

    private void RunningAct(StateVisitor<IndexSlider> visitor)
    {
        // Runs every frame while Running; the throttle in SendIndex and SendDelta limits a held
        // input to one change per 0.25 s.
        Interact();
    }

    private void SendIndex(int newIndex)
    {
        // Throttled calls are discarded and lastChange is left alone, so the next change is
        // allowed 0.25 s after the last accepted one.
        if (Time.time < lastChange + CHANGE_TIME_DELAY)
        {
            return;
        }

        currentIndex = newIndex;

        // Wraps around. Example with MaxIndex 4: stepping down from 0 gives -1, which becomes 3;
        // stepping up from 3 gives 4, which becomes 0.
        if (currentIndex < 0)
        {
            currentIndex = MaxIndex - 1;
        }

        if (currentIndex >= MaxIndex)
        {
            currentIndex = 0;
        }

        lastChange = Time.time;

        // Listeners receive the wrapped index as Value.
        onChanged.Invoke(new IndexSliderEventArgs(this, CurrentIndex));
    }

    private void SendDelta(int delta)
    {
        if (Time.time < lastChange + CHANGE_TIME_DELAY)
        {
            return;
        }

        lastChange = Time.time;

        // Value is the step itself, -1 or 1; no index is stored in this mode.
        onChanged.Invoke(new IndexSliderEventArgs(this, delta));
    }


    public void StartInteract()
    {
        // Only Idle and Running react, so a request made during Powerup or Powerdown is ignored.
        if (visitor.IsInState(IDLE_STATE))
        {
            PowerupTrigger = true;
        }
        else if (visitor.IsInState(RUNNING_STATE))
        {
            PowerdownTrigger = true;
        }
    }

    public void ExitInteract()
    {
        if (DirectionalAssist != null)
        {
            DirectionalAssist.Hide(0.5f);
        }
    }

    public override void Interact()
    {
        // Only the sign of the axis value matters: magnitude is ignored, zero emits nothing, and
        // reverseInput flips the direction.
        float input = 0.0f;

        if (Input == InputDirection.Horizontal)
        {
            input += actionSet.InteractHorizontal.Value;
        }
        else if (Input == InputDirection.Vertical)
        {
            input += actionSet.InteractVertical.Value;
        }

        if (reverseInput)
        {
            input *= -1f;
        }

        if (Output == OutputMode.Index)
        {
            if (input < 0.0f)
            {
                SendIndex(CurrentIndex - 1);
            }
            else if (input > 0.0f)
            {
                SendIndex(CurrentIndex + 1);
            }
        }
        else if (Output == OutputMode.Delta)
        {
            if (input < 0.0f)
            {
                SendDelta(-1);
            }
            else if (input > 0.0f)
            {
                SendDelta(1);
            }
        }
    }

    private IEnumerator MovePlayer(Vector3 startPosition, Vector3 endPosition, float time)
    {
        // This local start time hides the serialized enterTime field.
        float enterTime = Time.time;
        float timeSinceStart = Time.time - enterTime;
        float percentage = timeSinceStart / time;

        // Vector3.Lerp clamps its factor to 0..1, so the last frame's overshoot cannot carry the
        // player past the end; the line after the loop sets the exact end position.
        while (percentage < 1.0f)
        {
            timeSinceStart = Time.time - enterTime;
            percentage = timeSinceStart / time;

            Player.Instance.CachedTransform.position = Vector3.Lerp(startPosition, endPosition, percentage);
            yield return new WaitForEndOfFrame();
        }

        Player.Instance.CachedTransform.position = endPosition;
    }

    private IEnumerator RotatePlayer(Quaternion startRotation, Quaternion endRotation, float time)
    {
        float enterTime = Time.time;
        float timeSinceStart = Time.time - enterTime;
        float percentage = timeSinceStart / time;

        // Quaternion.Slerp also clamps its factor, and the exact end rotation is set after the
        // loop.
        while (percentage < 1.0f)
        {
            timeSinceStart = Time.time - enterTime;
            percentage = timeSinceStart / time;

            Player.Instance.CachedTransform.rotation = Quaternion.Slerp(startRotation, endRotation, percentage);
            yield return new WaitForEndOfFrame();
        }

        Player.Instance.CachedTransform.rotation = endRotation;
    }

    private IEnumerator PowerupFeedback(float delay)
    {
        if (delay != 0.0f)
        {
            yield return new WaitForSeconds(delay);
        }

        Player.Instance.LanternWrapper.Lantern.AnimatorReference.SetTrigger("Unfreeze");
        Player.Instance.HumanFormSet.AnimatorReference.Play("Lantern Activator Start");
        MecanimUtility.BlendLayer(Player.Instance.HumanFormSet.AnimatorReference, Player.ANIMLAYER_HUMAN_FULLBODY, 0.0f, 1.0f, 0.4f, 0.0f);
        MecanimUtility.BlendLayer(Player.Instance.HumanFormSet.AnimatorReference, Player.ANIMLAYER_HUMAN_WIELDLANTERN, 1.0f, 0.0f, 0.4f, 0.0f);
        IKUtility.BlendEffectorWeightLocked(
            gameObject, Player.Instance.IkContainer.Ik.solver.rightHandEffector, 0.6f, 0f, 0.5f, 0f
        );
        IKUtility.BlendChainWeightLocked(
            gameObject, Player.Instance.IkContainer.Ik.solver.rightArmChain, 1f, 0f, 0.5f, 0f
        );
    }

    /// <summary>
    /// Editor validation: maxIndex is at least 1 and currentIndex falls within 0..MaxIndex
    /// inclusive.
    /// </summary>
    public void OnValidate()
    {
        maxIndex = Mathf.Clamp(MaxIndex, 1, int.MaxValue);
        currentIndex = Mathf.Clamp(currentIndex, 0, MaxIndex);
    }

    private void OnDrawGizmosSelected()
    {
        // Draws the camera location in the editor while the slider is selected.
        if (CameraLocation != null)
        {
            CameraLocation.Draw();
        }
    }
}
