/*
 * Runs the player character as a state machine with a Human and a Bird branch. SetupStates builds
 * the machine in Start, and Update steps it each frame. Each frame Update stores the last
 * position, reads input, lets the visitor run the active state, and then measures the real
 * velocity from how far the transform moved, minus any teleport offsets. States share the ground
 * and surface normals and hit points kept here, and the Last* copies are refreshed after every
 * visitor step. Awake must come before Start: Awake publishes the static Instance and builds the
 * abilities, and Start builds the states, hooks save, load and pause, and initialises the nested
 * lantern container through that Instance.
 */
using BehaviorDesigner.Runtime;
using WelviDex;
using WelviDex.Extensions;
using WelviDex.SettingStorage;
using WelviDex.Storage;
using Quests;
using RootMotion.FinalIK;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Because of this attribute a CharacterController is always present, so the lazy Controller getter
/// has something to find.
/// </summary>
[RequireComponent(typeof(CharacterController))]
public class Player : MonoBehaviour
{
	public new bool debug;

	/// <summary>
	/// Upper clamp bound for the controller height in UpdateHeight.
	/// </summary>
	public const float HUMAN_CONTROLLER_HEIGHT = 1.6f;

	/// <summary>
	/// Zero, the same value UpdateHeight uses as its lower clamp bound.
	/// </summary>
	public const float BIRD_CONTROLLER_HEIGHT = 0;

	/// <summary>
	/// State names are passed to AddChild in SetupStates and are the strings matched by IsInState
	/// and returned by GetCurrentState. OnSaveConstruct stores that string in saves, so renaming a
	/// constant changes what new saves contain.
	/// </summary>
	public const string STATE_GROUND = "Grounded";

	public const string STATE_JUMP = "Jumping";

	public const string STATE_PREPAREFALL = "PrepareFall";

	public const string STATE_FALLING = "Falling";

	public const string STATE_FREEFALLING = "Freefalling";

	public const string STATE_LANDING = "Landing";

	public const string STATE_SMOOTHLAND = "Smoothland";

	public const string STATE_AFTERLANDING = "AfterLanding";

	public const string STATE_SLIDING = "Sliding";

	public const string STATE_KNOCKBACK = "Knockback";

	public const string STATE_RECOVER = "Recovery";

	public const string STATE_INTERACT = "Interact";

	public const string STATE_FLYING = "Flying";

	public const string STATE_WIND = "Wind";

	public const string STATE_FLYDASH = "FlyDash";

	public const string STATE_WINDBLOCK = "Windblock";

	public const string STATE_HUMAN = "Human";

	public const string STATE_BIRD = "Bird";

	public const string STATE_SNEAK = "Sneaking";

	/// <summary>
	/// Shader float property that SetArmGlow writes on the human body material.
	/// </summary>
	private const string ARM_EMISSION_PARAM = "_ArmEmissionValue";

	/// <summary>
	/// Quest id that LanternIsAvailable requires to be Completed.
	/// </summary>
	private const string CLAIM_LANTERN_QUEST = "claimLantern";

	/// <summary>
	/// Quest id that LanternIsAvailable requires to still be Undiscovered.
	/// </summary>
	private const string MEET_KARAH_QUEST = "vMeetKarah";

	/// <summary>
	/// Human animator layer indices. LanternContainer uses the literals 3 and 4, which are the
	/// equip and wield lantern layers listed here.
	/// </summary>
	public const int ANIMLAYER_HUMAN = 0;

	public const int ANIMLAYER_HUMAN_FULLBODY = 1;

	public const int ANIMLAYER_HUMAN_INAIR = 2;

	public const int ANIMLAYER_HUMAN_EQUIPLANTERN = 3;

	public const int ANIMLAYER_HUMAN_WIELDLANTERN = 4;

	public const int ANIMLAYER_HUMAN_SNEAK = 5;

	public const string ANIM_HUMAN_ACTIVATE = "Activate";

	public const string ANIM_HUMAN_DIALOGUE = "Dialogue";

	public const string ANIM_HUMAN_TRANSFORM_FROM_BIRD = "TransformFromBird";

	public const string ANIM_HUMAN_NORMAL_LANDING = "Normal landing";

	public const string ANIM_HUMAN_DASH = "Dash";

	public const string ANIM_HUMAN_EMPTY = "empty";

	public const string ANIM_HUMAN_FALL = "Fall";

	public const string ANIM_HUMAN_JUMP = "Jump";

	public const string ANIM_HUMAN_SLIDE = "Slide";

	public const string ANIM_HUMAN_KNOCKBACK_SLIDE = "Knockback Slide";

	public const string ANIM_HUMAN_SMOOTH_LANDING = "Smooth landing";

	public const string ANIM_HUMAN_FLAT_ACTIVATOR_IDLE = "Flat Activator Idle";

	public const string ANIM_HUMAN_LANTERN_ACTIVATOR_START = "Lantern Activator Start";

	public const string ANIM_HUMAN_LANTERN_ACTIVATOR_STOP = "Lantern Activator Stop";

	public const string ANIM_HUMAN_FREEFALL = "Free fall";

	public const string ANIMPARAM_HUMAN_INPUT_LENGTH = "inputLength";

	public const string ANIMPARAM_HUMAN_HORIZONTAL_INPUT = "horizontalInput";

	public const string ANIMPARAM_HUMAN_XZVELOCITY = "xzVelocity";

	public const string ANIMPARAM_HUMAN_SMOOTHEDXZVELOCITY = "smoothedXZVelocity";

	public const string ANIMPARAM_HUMAN_YVELOCITY = "yVelocity";

	public const string ANIMPARAM_HUMAN_DELTAVELOCITY = "deltaVelocity";

	public const string ANIMPARAM_HUMAN_DELTAROTATION = "deltaRotation";

	public const string ANIMPARAM_HUMAN_ISJUMPING = "isJumping";

	public const string ANIMPARAM_HUMAN_FROMBIRD = "fromBird";

	public const string ANIMPARAM_HUMAN_ISSNEAKING = "isSneaking";

	public const string ANIMPARAM_HUMAN_ISOVERGROUND = "isOverGround";

	public const string ANIMPARAM_HUMAN_TRANSFORMTOBIRD = "transformToBird";

	public const string ANIMPARAM_HUMAN_ISHOLDING = "isHolding";

	public const string ANIMPARAM_HUMAN_ISSLIDING = "isSliding";

	public const string ANIMPARAM_HUMAN_EQUIPLANTERN = "equipLantern";

	public const string ANIMPARAM_HUMAN_UNEQUIPLANTERN = "unequipLantern";

	public const string ANIMPARAM_HUMAN_HASLANTERN = "hasLantern";

	/// <summary>
	/// Bird animator layer indices, separate from the human animator's.
	/// </summary>
	public const int ANIMLAYER_BIRD = 0;

	public const int ANIMLAYER_BIRD_RIGHTWING = 1;

	public const int ANIMLAYER_BIRD_LEFTWING = 2;

	public const int ANIMLAYER_BIRD_TRANSFORM = 3;

	public const string ANIM_BIRD_ENTERBIRD = "Enter bird form";

	public const string ANIM_BIRD_EXITBIRD = "Exit bird form";

	/// <summary>
	/// Unlike the other clip names, this one carries the full layer path prefix.
	/// </summary>
	public const string ANIM_BIRD_EXITBIRD_GROUND = "Base Layer.Exit bird form (ground)";

	public const string ANIMPARAM_BIRD_HORIZONTAL_INPUT = "horizontalInput";

	public const string ANIMPARAM_BIRD_NORMALIZED_VERTICAL_VELOCITY = "normalizedVerticalVelocity";

	/// <summary>
	/// Effect identifiers for the transform and landing effects.
	/// </summary>
	public const string EFFECT_TRANSFORM_PARTICLE = "playerTransformParticles";

	public const string EFFECT_TRANSFORM_TRAILS = "playerTransformTrails";

	public const string EFFECT_LANDING_PARTICLE = "playerLandingParticles";

	public const string EFFECT_LANDING_TRAILS = "playerLandingTrails";

	/// <summary>
	/// The default mask ~(1 &lt;&lt; 2) includes every layer except layer 2, Unity's Ignore Raycast
	/// layer.
	/// </summary>
	[HeaderAttribute("Surface detection")]
	[SerializeField]
	private LayerMask surfaceMask = ~(1 << 2);

	[SerializeField]
	private float surfaceReach = 1.0f;

	/// <summary>
	/// Mask that other code reads through LandingMask; it uses the same default exclusion as
	/// surfaceMask.
	/// </summary>
	[HeaderAttribute("Configuration")]
	[SerializeField]
	private LayerMask landingMask = ~(1 << 2);

	[SerializeField]
	private Interactables interacts = new Interactables();

	[SerializeField]
	private PlayerCharacteristics characteristics = new PlayerCharacteristics();

	/// <summary>
	/// Motor sub-objects are serialized inline and exposed read-only. The state templates read and
	/// write their data through these properties.
	/// </summary>
	[SerializeField]
	private CharacterMotorMovement movement = new CharacterMotorMovement();

	[SerializeField]
	private CharacterMotorJumping jumping = new CharacterMotorJumping();

	[SerializeField]
	private CharacterMotorSliding sliding = new CharacterMotorSliding();

	[SerializeField]
	private CharacterMotorFlying flying = new CharacterMotorFlying();

	[SerializeField]
	private CharacterMotorDashing dashing = new CharacterMotorDashing();

	[SerializeField]
	private CharacterFlightHelper flightHelper = new CharacterFlightHelper();

	[SerializeField]
	private CharacterThrowing throwing = new CharacterThrowing();

	[SerializeField]
	private CharacterRecovery recovery = new CharacterRecovery();

	[SerializeField]
	private CharacterKnockbackMotor knockback = new CharacterKnockbackMotor();

	[SerializeField]
	private LanternContainer lanternWrapper = new LanternContainer();

	[SerializeField]
	private IKContainer ikContainer = new IKContainer();

	/// <summary>
	/// Smoothed flight input. StepFlight eases it toward the raw stick and trigger values, and
	/// ResetInput zeroes it.
	/// </summary>
	public Vector2 input;

	private State<Player> rootState;

	/// <summary>
	/// Stays null until SetupStates runs in Start. IsInState and GetCurrentState guard against
	/// that.
	/// </summary>
	private StateVisitor<Player> visitor;

	[SerializeField]
	private AimIK aimIK;

	/// <summary>
	/// Created on first use by IKTarget and then reused as the AimIK target.
	/// </summary>
	private GameObject ikTarget;

	/// <summary>
	/// Sum of all Teleport offsets applied this frame. UpdateVelocity subtracts it so a teleport
	/// does not count as speed, and Update clears it at the end of each frame.
	/// </summary>
	private Vector3 teleportVector;

	/// <summary>
	/// Filled lazily by the ActionSet getter.
	/// </summary>
	CharacterActionSet actionSet;

	private CharacterController controller;

	/// <summary>
	/// Height that UpdateHeight moves the controller toward in steps of 0.05 per frame.
	/// </summary>
	public float controllerTargetHeight;

	[SerializeField]
	private AudioSource slidingAudioSource;

	[SerializeField]
	private GameSettingBoolValue invertY;

	[SerializeField]
	private bool grounded;

	/// <summary>
	/// Ground and surface normals start pointing straight up. States overwrite them, and several
	/// code paths set them to zero, which makes IsGrounded report false.
	/// </summary>
	private Vector3 groundNormal = Vector3.up;

	private Vector3 lastGroundNormal = Vector3.up;

	private Vector3 surfaceNormal = Vector3.up;

	private Vector3 lastSurfaceNormal = Vector3.up;

	private Vector3 normalBelow = Vector3.up;

	private Vector3 surfaceHitPoint = Vector3.up;

	private Vector3 lastSurfaceHitPoint = Vector3.up;

	private Vector3 hitPoint = Vector3.zero;

	/// <summary>
	/// Starts at positive infinity on x until Update first copies HitPoint into it.
	/// </summary>
	private Vector3 lastHitPoint = new Vector3(float.PositiveInfinity, 0f, 0f);

	private Vector3 lastGroundedPosition = Vector3.zero;

	/// <summary>
	/// Velocity at the end of the previous Update. UpdateVelocity compares against it to detect
	/// when movement starts from rest.
	/// </summary>
	private Vector3 lastVelocity;

	[SerializeField]
	private bool movementAllowed;

	[SerializeField]
	private bool changeStateAllowed;

	[SerializeField]
	private bool jumpingAllowed;

	[SerializeField]
	private bool sneakingAllowed;

	[SerializeField]
	private PlayerStateSettings humanFormSet;

	[SerializeField]
	private PlayerStateSettings birdFormSet;

	/// <summary>
	/// Assigned in Awake. HeadPosition, FeetPosition and the flight code read it, so they must not
	/// run before Awake.
	/// </summary>
	private Transform cachedTransform;

	private Collider collider;

	/// <summary>
	/// Frame number of the last SurfaceBelow probe, so the probe runs at most once per frame.
	/// </summary>
	private int lastSurfaceFetch;

	[SerializeField]
	private bool allowInput = true;

	private SurfaceType surfaceBelow;

	/// <summary>
	/// Input wrappers built in SetupAbilities. Each one reads its action from ActionSet.
	/// </summary>
	private Ability<Vector2> moveAbility;

	private Ability<bool> jumpAbility;

	private Ability<bool> flapAbility;

	private Ability<bool> lanternAbility;

	private Ability<bool> transformAbility;

	private Ability<float> bankLeftAbility;

	private Ability<float> bankRightAbility;

	private IStorage storage;

	private IGameSettingStorage settingStorage;

	/// <summary>
	/// Exposed through TransformBirdAnimationRoutine; other code sets and reads it.
	/// </summary>
	private DelayedAnimation transformBirdAnimationRoutine;

	/// <summary>
	/// Keeps the names of the last five states entered, oldest first, and is filled by
	/// OnStateChange.
	/// </summary>
	private Queue<string> stateList = new Queue<string>();

	/// <summary>
	/// Stat objects exposed for other code to update.
	/// </summary>
	[SerializeField]
	private NumberStat distanceTraveledStat;

	[SerializeField]
	private NumberStat longestFlightStat;

	[SerializeField]
	private IntegerStat windTunnelsUsedStat;

	/// <summary>
	/// The Raise* methods below fire these events. OnJump fires from Jump, OnStartedMove from
	/// UpdateVelocity, and OnLanternToggle from the lantern container.
	/// </summary>
	public event Action<PlayerEventArgs> OnLanded;

	public event Action<TransformEventArgs> OnTransform;

	public event Action<PlayerEventArgs> OnStartedMove;

	public event Action<PlayerEventArgs> OnJump;

	public event Action<PlayerEventArgs> OnFlap;

	public event Action<BankEventArgs> OnBank;

	public event Action<LanternToggledEventArgs> OnLanternToggle;

	/// <summary>
	/// Gets or sets the character originally controlled by the player.
	/// </summary>
	/// <value>The instance.</value>
	public static Player Instance { get; private set; }

	/// <summary>
	/// Gets the player's velocity.
	/// </summary>
	public Vector3 Velocity {
		get {
			// Returns zero instead of throwing when no movement motor is assigned.
			return this.Movement == null ? Vector3.zero : this.Movement.Velocity;
		}
	}

	
	public CharacterController Controller {
		get {
			// Fetches the controller once and caches it. RequireComponent makes sure it exists.
			if (this.controller == null) {
				this.controller = GetComponent<CharacterController>();
			}
			return this.controller;
		}
		private set {
			controller = value;
		}
	}

	
	/// <summary>
	/// ChangeModel sets this for the length of its delay. While it is true the Grounded to Interact
	/// transition cannot fire.
	/// </summary>
	public bool IsTransforming { get; set; }

	
	public Collider Collider {
		get {
			// Cached on first access, in the same way as Controller.
			if (this.collider == null) {
				this.collider = GetComponent<Collider>();
			}
			return this.collider;
		}
	}

	
	public Interactables Interacts {
		get {
			return this.interacts;
		}
	}

	
	public PlayerCharacteristics Characteristics {
		get {
			return this.characteristics;
		}
	}

	
	public CharacterMotorMovement Movement {
		get {
			return this.movement;
		}
	}

	
	public CharacterMotorSliding Sliding {
		get {
			return this.sliding;
		}
	}

	
	public CharacterMotorJumping Jumping {
		get {
			return this.jumping;
		}
	}

	
	public CharacterMotorFlying Flying {
		get {
			return this.flying;
		}
	}

	
	public CharacterFlightHelper FlightHelper {
		get {
			return this.flightHelper;
		}
	}

	
	public CharacterThrowing Throwing {
		get {
			return this.throwing;
		}
	}

	
	public LanternContainer LanternWrapper {
		get {
			return this.lanternWrapper;
		}
	}

	
	public PlayerStateSettings HumanFormSet {
		get {
			return this.humanFormSet;
		}
	}

	
	public PlayerStateSettings BirdFormSet {
		get {
			return this.birdFormSet;
		}
	}

	
	public IKContainer IkContainer {
		get {
			return this.ikContainer;
		}
	}

	
	public CharacterKnockbackMotor Knockback {
		get {
			return this.knockback;
		}
	}

	
	public CharacterMotorDashing Dashing {
		get {
			return this.dashing;
		}
	}

	
	public bool Grounded {
		get { return this.grounded; }
		set {
			this.grounded = value;
		}
	}

	
	public Vector3 GroundNormal {
		get { return this.groundNormal; }
		set { this.groundNormal = value; }
	}

	
	public Vector3 LastGroundNormal {
		get { return this.lastGroundNormal; }
		set { this.lastGroundNormal = value; }
	}

	
	public bool JumpingAllowed {
		get { return this.jumpingAllowed; }
		set { this.jumpingAllowed = value; }
	}

	
	public bool MovementAllowed {
		get { return this.movementAllowed; }
		set { this.movementAllowed = value; }
	}

	///<summary>Indicates wether states can be changed, or not.</summary>
	public bool ChangeStateAllowed {
		// The setter is private, so other code changes this only through AllowChangeOfState.
		get { return this.changeStateAllowed; }
		private set { this.changeStateAllowed = value; }
	}

	
	/// <summary>
	/// Indicates wether the you have toggled sneaking on.
	/// </summary>
	public bool SneakingAllowed {
		get { return this.sneakingAllowed; }
		set { this.sneakingAllowed = value; }
	}

	public Vector3 SurfaceNormal {
		get { return this.surfaceNormal; }
		set { this.surfaceNormal = value; }
	}

	public Vector3 LastSurfaceNormal {
		get { return this.lastSurfaceNormal; }
		set { this.lastSurfaceNormal = value; }
	}

	public Vector3 SurfaceHitPoint {
		get { return this.surfaceHitPoint; }
		set { this.surfaceHitPoint = value; }
	}

	public Vector3 LastSurfaceHitPoint {
		get { return this.lastSurfaceHitPoint; }
		set { this.lastSurfaceHitPoint = value; }
	}

	
	public Vector3 HitPoint {
		get { return this.hitPoint; }
		set { this.hitPoint = value; }
	}

	
	public Vector3 LastHitPoint {
		get { return this.lastHitPoint; }
		set { this.lastHitPoint = value; }
	}

	public Vector3 NormalBelow {
		get { return this.normalBelow; }
		set { this.normalBelow = value; }
	}

	public Vector3 LastGroundedPosition {
		get { return this.lastGroundedPosition; }
		set { this.lastGroundedPosition = value; }
	}

	public bool IsSprinting {
		get { return this.Movement.SprintMotor.IsSprinting; }
	}

	/// <summary>
	/// Indicates wether the player is in the state Sneaking.
	/// </summary>
	public bool IsSneaking {
		get{
			// Asks the visitor directly without the null guard that IsInState has, so reading this
			// needs Start to have run.
			return this.Visitor.IsInState(Player.STATE_SNEAK);
		}
	}

	public float Height {
		// Reads and writes the controller height directly, with no easing; UpdateHeight handles
		// easing.
		get { return this.Controller.height; }
		set { this.Controller.height = value; }
	}

	public CharacterActionSet ActionSet
	{
		get
		{
			// Fetched from ActionSets on first use, so abilities built in Awake only touch it when
			// they are first read.
			if (actionSet == null)
				actionSet = ActionSets.GetSet<CharacterActionSet>();
			return actionSet;
		}
	}

	/// <summary>
	/// Gets the character position, placed on top of the capsule collider.
	/// </summary>
	public Vector3 HeadPosition {
		// Assumes the transform sits at the capsule's middle. For example, with a height of 1.6
		// the result is 0.8 above the pivot along the local up axis.
		get { return this.CachedTransform.position + this.CachedTransform.up * this.Height * 0.5f; }
	}

	/// <summary>
	/// Gets the character position, placed on the bottom of the capsule collider.
	/// </summary>
	public Vector3 FeetPosition {
		// Mirror of HeadPosition: half the height below the pivot, which is 0.8 for a height of
		// 1.6.
		get { return this.CachedTransform.position - this.CachedTransform.up * this.Height * 0.5f; } 
	}
		
	/// <summary>
	/// Gets a value indicating whether the game is set to invert Y / have inverted Y.
	/// </summary>
	public bool InvertY {
		// Returns the value cached by CacheSettings, which runs again after every settings save.
		get { return this.invertY.Value; }
	}

	
	public CharacterRecovery Recovery {
		get {
			return this.recovery;
		}
	}


	public StateVisitor<Player> Visitor {
		get {
			return this.visitor;
		}
	}

	public bool LanternIsAvailable {
		get {
			// Both conditions must hold: the claim quest is completed and the other quest has not
			// been discovered yet. Toggle refuses to act otherwise.
			return QuestManager.IsQuest (CLAIM_LANTERN_QUEST, Quest.QuestStatus.Completed)
			&& QuestManager.IsQuest (MEET_KARAH_QUEST, Quest.QuestStatus.Undiscovered);
		}
	}

	
	public LayerMask LandingMask {
		get {
			return this.landingMask;
		}
	}


	public SurfaceType SurfaceBelow {
		get {
			// The first read in a frame probes from the feet with a reach of 1.0 and SurfaceMask,
			// and later reads in the same frame return the cached result. Because lastSurfaceFetch
			// starts at 0, a read on frame 0 returns the default value without probing.
			if(this.lastSurfaceFetch < Time.frameCount){
				this.surfaceBelow = SurfaceUtil.StandingOn(this.FeetPosition, 1.0f, this.SurfaceMask);
				this.lastSurfaceFetch = Time.frameCount;
			}
			return this.surfaceBelow;
		}
	}


	public LayerMask SurfaceMask {
		get {
			return this.surfaceMask;
		}
	}

	public bool AllowInput {
		get { 
			return this.allowInput;
		}
		set {
			this.allowInput = value;
		}
	}

	public AimIK AimIK {
		get {
			return this.aimIK;
		}
	}

	public GameObject IKTarget{
		get{
			// Makes a new PlayerIKTarget object on first access, or again if the old one was
			// destroyed. Otherwise it returns the same object every time.
			if(this.ikTarget == null){
				this.ikTarget = new GameObject("PlayerIKTarget");
			}
			return this.ikTarget;
		}
	}

	public Ability<Vector2> MoveAbility {
		get {
			return moveAbility;
		}
	}

	
	public Ability<bool> JumpAbility {
		get {
			return jumpAbility;
		}
	}


	public Ability<bool> FlapAbility {
		get {
			return flapAbility;
		}
	}


	public Ability<bool> TransformAbility {
		get {
			return transformAbility;
		}
	}
		

	public Ability<float> BankLeftAbility {
		get {
			return bankLeftAbility;
		}
	}


	public Ability<float> BankRightAbility {
		get {
			return bankRightAbility;
		}
	}

	
	public Ability<bool> LanternAbility {
		get {
			return lanternAbility;
		}
	}


	public AudioSource SlidingAudioSource {
		get {
			return this.slidingAudioSource;
		}
	}

	
	/// <summary>
	/// Set to true in Awake; other code reads it.
	/// </summary>
	public bool SpawnEffects {
		get;
		set;
	}

	
	public Transform CachedTransform {
		get {
			return this.cachedTransform;
		}
	}

	
	public DelayedAnimation TransformBirdAnimationRoutine {
		get { return this.transformBirdAnimationRoutine; }
		set { this.transformBirdAnimationRoutine = value; }
	}

	
	public NumberStat LongestFlightStat {
		get {
			return longestFlightStat;
		}
	}

	
	public NumberStat DistanceTraveledStat {
		get {
			return distanceTraveledStat;
		}
	}

	
	public IntegerStat WindTunnelsUsedStat {
		get {
			return windTunnelsUsedStat;
		}
	}

	protected void Awake ()
	{
		// Instance must be set before Start, because LanternContainer reaches the player only
		// through Player.Instance.
		Instance = this;
		// Keeps the player alive across scene loads. SetParent calls this again whenever the
		// player is detached from a parent.
		DontDestroyOnLoad (gameObject);
		cachedTransform = transform;
		SpawnEffects = true;
        
        // Abilities exist from Awake onward. They touch ActionSet only when first read.
        SetupAbilities();
        this.lastVelocity = Vector3.zero;
    }

	private void Start ()
	{
		// Builds the state machine and its visitor. Nothing that uses Visitor may run before this
		// line.
		SetupStates (); 
		Game.OnContinuedGame += OnLoad;
		// Both services must already be registered with ServiceLocator, because their events are
		// subscribed to immediately below.
		this.storage = ServiceLocator.Resolve<IStorage>();
		this.settingStorage = ServiceLocator.Resolve<IGameSettingStorage>();
		this.storage.OnSaveConstruct += OnSaveConstruct;
		IPausable pausable;
		// All three pause types get the same handlers, which disable and re-enable this component.
		// OnDestroy removes them in the same way.
		if(Singleton<PauseHandler>.Instance.GetPausable(PauseHandler.PauseType.System, out pausable)){
			pausable.OnBeforePause += OnPause;
			pausable.OnAfterResume += OnResume;
		}
		if(Singleton<PauseHandler>.Instance.GetPausable(PauseHandler.PauseType.Ingame, out pausable)){
			pausable.OnBeforePause += OnPause;
			pausable.OnAfterResume += OnResume;
		}
		if(Singleton<PauseHandler>.Instance.GetPausable(PauseHandler.PauseType.Lite, out pausable)){
			pausable.OnBeforePause += OnPause;
			pausable.OnAfterResume += OnResume;
		}

		// The spawn position is the first last-grounded position, and the player starts ungrounded
		// until a state detects ground.
		this.LastGroundedPosition = this.CachedTransform.position;
		this.Grounded = false;
		// Reads the right-hand IK target through Player.Instance and hides the lantern at once,
		// which also raises OnLanternToggle with false.
		lanternWrapper.Initialize();
		// InvertY is cached once here and re-cached after each settings save through the handler
		// registered below.
		CacheSettings();
		settingStorage.OnSaved += OnSettingsUpdated;
	}

	#region Abilities
	
	/// <summary>
	/// Gives each ability a delegate that reads one action from ActionSet. The jump, flap,
	/// transform and lantern abilities report whether the button was pressed, move reports the
	/// stick vector, and the bank abilities report an analog value.
	/// </summary>
	void SetupAbilities()
	{
		//build ability
		moveAbility = new Ability<Vector2>(delegate { return ActionSet.Move; }, false);
		jumpAbility = new Ability<bool>(delegate
		{
			bool pressed = ActionSet.Jump.WasPressed;
            return pressed;
		}, false);
		flapAbility = new Ability<bool>(delegate { return ActionSet.Flap.WasPressed; }, false);
		transformAbility = new Ability<bool>(delegate { return ActionSet.Transform.WasPressed; }, false);
		lanternAbility = new Ability<bool>(delegate { return ActionSet.ToggleLantern.WasPressed; }, false);
		bankLeftAbility = new Ability<float>(delegate { return ActionSet.BankLeft.Value; }, false);
		bankRightAbility = new Ability<float>(delegate { return ActionSet.BankRight.Value; }, false);
        
	}

	#endregion

	#region State Construction

	/// <summary>
	/// Builds the whole state tree. A child gets behaviour from a template object, and each
	/// To(...).When(...) adds a transition guarded by a predicate, usually a guard method on the
	/// same template instance.
	/// </summary>
	private void SetupStates ()
	{
		//Create root state
		this.rootState = new State<Player>("Root", this);
		//Human and Bird form branch
		State<Player> stateH = this.rootState.AddChild(STATE_HUMAN).Template(new PHumanState<Player>(this));
		State<Player>	stateB = this.rootState.AddChild(STATE_BIRD).Template(new PBirdState<Player> (this));

		//Create all states
		State<Player> stateGrounded = stateH.AddChild(STATE_GROUND); //Grounded / Moving / Jumping / Running / Walking
		State<Player> stateJumping = stateH.AddChild(STATE_JUMP); //In Air / Jumping / Falling?
		State<Player> statePrepareF = stateH.AddChild(STATE_PREPAREFALL); //PreFalling for animation
		State<Player> stateFalling = stateH.AddChild(STATE_FALLING); //In Air / Falling
		State<Player> stateFreefalling = stateH.AddChild(STATE_FREEFALLING); //In Air / Free fall
		State<Player> stateLanding = stateH.AddChild(STATE_LANDING); //The jump animation where the character lands on the big toes
		State<Player> stateSmoothLanding = stateH.AddChild(STATE_SMOOTHLAND); //The jump animation where the character lands on feet
		State<Player> stateAfterLanding = stateH.AddChild(STATE_AFTERLANDING); //Makes the character go into Grounded while playing the ground animation for a tiny while ~0.25s
		State<Player> stateSlide = stateH.AddChild(STATE_SLIDING); //Grounded / Sliding
		State<Player> stateKnockback = stateH.AddChild(STATE_KNOCKBACK); //Grounded but sliding / No Control / Knocked back
		State<Player> stateRecover = stateH.AddChild(STATE_RECOVER); //The recovery.
		State<Player> stateInteraction = stateH.AddChild(STATE_INTERACT); //Holding input
		// Flying, Wind, FlyDash and Windblock hang under the Bird branch.
		State<Player> stateFlying = stateB.AddChild(STATE_FLYING);
		State<Player> stateWing = stateB.AddChild(STATE_WIND);
		State<Player> stateFlyDash = stateB.AddChild(STATE_FLYDASH);
		State<Player> stateWindblock = stateB.AddChild(STATE_WINDBLOCK);

		//Define state transitions (not data)
		PHumanGroundedState<Player> pGroundedState = new PHumanGroundedState<Player> (this);
		stateGrounded.Template(pGroundedState);
		stateGrounded.To(stateJumping).When(pGroundedState.GuardJumping);
		stateGrounded.To(statePrepareF).When(pGroundedState.GuardFalling);
		stateGrounded.To(stateKnockback).When(pGroundedState.GuardKnockback);
		stateGrounded.To(stateSlide).When(pGroundedState.GuardSliding);
		// The interaction transition needs all four conditions: an interaction is in range,
		// Interact was pressed, the lantern is not mid-transition, and no model change is running.
		stateGrounded.To(stateInteraction).When(delegate {
			return this.HasInteraction() && ActionSet.Interact.WasPressed && !lanternWrapper.IsTransitioning && !IsTransforming;
		});

		// Drops vertical velocity, clears both normals so the player no longer counts as grounded,
		// and moves once horizontally before handing over to Falling.
		statePrepareF.Act(delegate(StateVisitor<Player> v)  {
			this.Movement.Velocity = this.Velocity.Horizontal();
			this.GroundNormal = Vector3.zero;
			this.SurfaceNormal = Vector3.zero;
			// The controller is not moved when there is no horizontal velocity left.
			if (this.Movement.Velocity != Vector3.zero) {
				this.Movement.CollisionFlags = this.Controller.Move (this.Movement.Velocity * TimeManager.GlobalDeltaTime);
			}
		});

		// The guard is always true, so PrepareFall passes straight on to Falling at the next
		// transition check.
		statePrepareF.To(stateFalling).When(delegate {
			return true;
		});

		PHumanInteractionState<Player> pInteractionState = new PHumanInteractionState<Player>(this);
		stateInteraction.Template(pInteractionState);

		PHumanJumpingState<Player> pJumpingState = new PHumanJumpingState<Player> (this);
		stateJumping.Template(pJumpingState);

		// Jumping always hands over to Falling. The jump itself is carried by the velocity that
		// Jump set.
		stateJumping.To(stateFalling).When(delegate {
			return true;
		});

		PHumanFallingState<Player> pFallingState = new PHumanFallingState<Player> (this);
		stateFalling.Template(pFallingState);
		// Falling can lead to free fall, to flying (into the Bird branch), to knockback or to a
		// landing.
		stateFalling.To(stateFreefalling).When(pFallingState.GuardFreefalling);
		stateFalling.To(stateFlying).When(pFallingState.GuardFlying);
		stateFalling.To(stateKnockback).When(pFallingState.GuardKnockback);
		stateFalling.To(stateLanding).When(pFallingState.GuardLanding);

		PHumanFreefallingState<Player> pFreefallingState = new PHumanFreefallingState<Player> (this);
		stateFreefalling.Template(pFreefallingState); 
		stateFreefalling.To(stateSmoothLanding).When(pFreefallingState.GuardSmoothlanding);
		stateFreefalling.To(stateFlying).When(pFreefallingState.GuardFlying);

		PHumanLandingState<Player> pLandingState = new PHumanLandingState<Player> (this);
		stateLanding.Template(pLandingState);
		stateLanding.To(stateSlide).When(pLandingState.GuardSliding);
		stateLanding.To(stateAfterLanding).When(pLandingState.GuardGrounded);
		stateLanding.To(stateFalling).When(pLandingState.GuardFalling);

		PHumanSmoothlandingState<Player> pSmoothlandingState = new PHumanSmoothlandingState<Player> (this);
		stateSmoothLanding.Template(pSmoothlandingState);
		stateSmoothLanding.To(stateAfterLanding).When(pSmoothlandingState.GuardGrounded);
		stateSmoothLanding.To(stateFalling).When(pSmoothlandingState.GuardFalling);
		stateSmoothLanding.To(stateFlying).When(pSmoothlandingState.GuardFlying);
		
		// Runs only while the ground normal points up. With no move input the velocity shrinks by
		// VelocityLossWhenNoInput on each act; for example, a loss of 0.2 keeps 80 percent. The
		// normals are then cleared and the controller moves.
		stateAfterLanding.Act(delegate(StateVisitor<Player> v)  {
			if (this.IsGrounded ()) { //If the player is grounded.
				if (this.MoveAbility.Value == Vector2.zero) { //Slow the player more if there is no direct movement input.
					this.Movement.Velocity *= 1f - Movement.VelocityLossWhenNoInput;
				}
				this.GroundNormal = Vector3.zero;
				this.SurfaceNormal = Vector3.zero;
				this.Movement.CollisionFlags = this.Controller.Move (this.Movement.Velocity * TimeManager.GlobalDeltaTime);
			}
		});

		// Always passes on to Grounded, so AfterLanding lasts only until the next transition
		// check.
		stateAfterLanding.To(stateGrounded).When(delegate {
			return true;
		});

		PHumanSlidingState<Player> pSlidingState = new PHumanSlidingState<Player> (this);
		stateSlide.Template(pSlidingState);
		stateSlide.To(stateFalling).When(pSlidingState.GuardFalling);
		stateSlide.To(stateJumping).When(pSlidingState.GuardJumping);
		stateSlide.To(stateGrounded).When(pSlidingState.GuardGrounded);

		// Knockback's only way out is back to Grounded.
		PHumanKnockbackState<Player> pKnockbackState = new PHumanKnockbackState<Player> (this);
		stateKnockback.Template(pKnockbackState);
		stateKnockback.To(stateGrounded).When(pKnockbackState.GuardGrounded);

		// Recovery's only outgoing transition is to Falling, and no transition into Recovery is
		// declared in this method.
		PHumanRecoveryState<Player> pRecoveryState = new PHumanRecoveryState<Player> (this);
		stateRecover.Template(pRecoveryState);
		stateRecover.To(stateFalling).When(pRecoveryState.GuardFalling);

		PBirdFlyingState<Player> pFlyingState = new PBirdFlyingState<Player> (this);
		stateFlying.Template(pFlyingState);
		stateFlying.To(stateFreefalling).When(pFlyingState.GuardFalling);
		stateFlying.To(stateWing).When(pFlyingState.GuardWind);


		// The Wind state's template and variable are named "Wing". It switches back to Flying or
		// over to Falling.
		PBirdWindState<Player> pWingState = new PBirdWindState<Player>(this);
		stateWing.Template(pWingState);
		stateWing.To(stateFlying).When(pWingState.GuardFlying);
		stateWing.To(stateFalling).When(pWingState.GuardFalling);


		// FlyDash leaves for Flying or Wind, and no transition into it is declared in this method.
		PBirdDashingState<Player> pFlyDashState = new PBirdDashingState<Player>(this);
		stateFlyDash.Template(pFlyDashState);
		stateFlyDash.To(stateFlying).When(pFlyDashState.GuardFlying);
		stateFlyDash.To(stateWing).When(pFlyDashState.GuardWind);

		//Create
		this.visitor = new StateVisitor<Player> (this.rootState, stateGrounded);
		this.visitor.OnStateChange += OnStateChange;
    }
    
	/// <summary>
	/// Enqueues first and then drops the oldest entry once the count passes five, so at most five
	/// names are kept.
	/// </summary>
	void OnStateChange(State<Player> state)
	{
		this.stateList.Enqueue(state.Name);
		if (this.stateList.Count > 5) {
			this.stateList.Dequeue();
		}
	}

	#endregion

	#region Base Updates

	void Update ()
	{

		//Store last position for later
		this.Movement.lastPosition = this.CachedTransform.position;

		//Accept keyboard/controller input
		RecordInput ();


		//Gravity, Knockback, Flying
		this.Visitor.Update ();

		// These copies run after the visitor has updated, so during the next frame's visitor step
		// the Last* values hold this frame's results until states overwrite the current ones.
		this.LastSurfaceHitPoint = this.SurfaceHitPoint;
		this.LastHitPoint = this.HitPoint;

		//Store last values
		this.LastGroundNormal = this.GroundNormal;
		this.LastSurfaceNormal = this.SurfaceNormal;

		//Update the velocity
		if (TimeManager.GlobalDeltaTime > 0) {
			// Guarded by a positive delta time because UpdateVelocity divides by it; a zero delta
			// while paused would divide by zero.
			UpdateVelocity ();
		}

		// Moves the controller height one step toward controllerTargetHeight.
		this.UpdateHeight ();

		this.UpdateBehaviorManager();

        #region Player Animation

        // Mirrors the lantern's visibility into the human animator every frame.
        this.HumanFormSet.AnimatorReference.SetBool (Player.ANIMPARAM_HUMAN_HASLANTERN, LanternWrapper.IsShowing);

        #endregion										
        // Saved for the start-of-movement check in the next UpdateVelocity, and teleport offsets
        // are cleared so each one only affects this frame's measurement.
        this.lastVelocity = this.Velocity;
        this.teleportVector = Vector3.zero;
	}

	/// <summary>
	/// Sets the actual height and the target together, so UpdateHeight has nothing to ease.
	/// </summary>
	public void ForceControllerHeight(float height){
		this.controller.height = height;
		this.controllerTargetHeight = height;
	}

	/// <summary>
	/// Moves 0.05 per frame, not per second, clamped to the range 0 to 1.6. Going from 0 to 1.6
	/// takes about 32 frames, and a target above 1.6 stops at 1.6.
	/// </summary>
	private void UpdateHeight(){
		if(this.controller.height < this.controllerTargetHeight){
			this.controller.height = Mathf.Clamp(this.controller.height + 0.05f, 0, Player.HUMAN_CONTROLLER_HEIGHT);
		}
		else if(this.controller.height > this.controllerTargetHeight){
			this.controller.height = Mathf.Clamp(this.controller.height - 0.05f, 0, Player.HUMAN_CONTROLLER_HEIGHT);
		}
	}

	private void UpdateBehaviorManager(){
		// Gives the behaviour tree system the player's position each frame, but only if its
		// manager exists.
		if(BehaviorManager.instance != null) // Only Update this when the BehaviorManager Instance exists
        BehaviorManager.instance.PlayerPosition = this.transform.position;
	}
	#endregion

	#region Message tp Visitor
	protected void OnDestroy ()
	{
		// Undoes the subscriptions made in Start.
		Game.OnContinuedGame -= this.OnLoad;
		this.storage.OnSaveConstruct -= OnSaveConstruct;
		PauseHandler pauseHandler = Singleton<PauseHandler>.Instance;
		// The pause handler is checked for null before use, and the handlers are removed for the
		// same three pause types Start added them to.
		if (pauseHandler != null) {
			IPausable pausable;
			if (pauseHandler.GetPausable (PauseHandler.PauseType.System, out pausable)) {
				pausable.OnBeforePause -= this.OnPause;
				pausable.OnAfterResume -= this.OnResume;
			}
			if (pauseHandler.GetPausable (PauseHandler.PauseType.Ingame, out pausable)) {
				pausable.OnBeforePause -= this.OnPause;
				pausable.OnAfterResume -= this.OnResume;
			}
			if (pauseHandler.GetPausable (PauseHandler.PauseType.Lite, out pausable)) {
				pausable.OnBeforePause -= this.OnPause;
				pausable.OnAfterResume -= this.OnResume;
			}
		}
		// Clears the static reference so other code cannot reach a destroyed player through it.
		Instance = null;
	}

	/// <summary>
	/// Unity collision and trigger messages are forwarded unchanged to the visitor.
	/// </summary>
	public void OnCollisionEnter (Collision col)
	{
		this.Visitor.OnCollisionEnter (col);		
	}

	public void OnCollisionStay (Collision col)
	{
		this.Visitor.OnCollisionStay (col);
	}

	public void OnCollisionExit (Collision col)
	{
		this.Visitor.OnCollisionExit (col);
	}

	public void OnCollisionEnter ()
	{
		this.Visitor.OnCollisionEnter ();		
	}

	public void OnCollisionStay ()
	{
		this.Visitor.OnCollisionStay ();
	}

	public void OnCollisionExit ()
	{
		this.Visitor.OnCollisionExit ();
	}
	public void OnTriggerEnter (Collider other)
	{
		this.Visitor.OnTriggerEnter (other);		
	}

	public void OnTriggerStay (Collider other)
	{
		this.Visitor.OnTriggerStay (other);
	}

	public void OnTriggerExit (Collider other)
	{
		this.Visitor.OnTriggerExit (other);
	}

	public void OnTriggerEnter ()
	{
		this.Visitor.OnTriggerEnter ();		
	}

	public void OnTriggerStay ()
	{
		this.Visitor.OnTriggerStay ();
	}

	public void OnTriggerExit ()
	{
		this.Visitor.OnTriggerExit ();
	}


	/// <summary>
	/// Unity raises this during CharacterController.Move, so hits from a state's Move call reach
	/// the visitor within that same call.
	/// </summary>
	public void OnControllerColliderHit (ControllerColliderHit hit)
	{
		this.Visitor.OnControllerColliderHit (hit);
	}



	#endregion

	#region Bird Abilities

	/// <summary>
	/// Returns one rate per axis for flight steering: x is pitch from VerticalTurnSpeed or
	/// DiveSpeed, y is yaw from HorizontalTurnSpeed, and z is a roll correction from
	/// StabilizeSpeed. Writes Flying.PitchControl as a side effect.
	/// </summary>
	public Vector3 StepFlight ()
	{
		Vector3 hVelocity = new Vector3 (0, 0, 0);
		//Check left and right bank.
		float f_bankStrength = this.MoveAbility.Value.x;
		// Stick y is read here and later negated unless InvertY is set.
		float v_bankStrength = this.MoveAbility.Value.y;
		float l_bankStrength = this.BankLeftAbility.Value;
		float r_bankStrength = this.BankRightAbility.Value;
		// Each bank value is mapped from the range -1 to 1 onto 0 to 1. For example, stick x 0,
		// right bank 1 and left bank -1 give 0 + 1 - 0 = 1, a full right turn, and equal bank
		// values cancel out.
		Vector2 newInput = new Vector2 (f_bankStrength + (r_bankStrength + 1) * 0.5f - (l_bankStrength + 1) * 0.5f, 
			                   InvertY ? v_bankStrength : v_bankStrength * -1);
			
		// Eases toward the new input by 6 times delta time, which is about 0.1 of the gap per
		// frame at 60 fps.
		this.input = Vector2.Lerp (this.input, newInput, TimeManager.GlobalDeltaTime * 6);

		#region PitchControl
		//Check if pointing up.
		if (PointingUpwards ()) {
			//You are pointing upwards. Now maybe you could do a flip by using (y > 0 only), but we just want people to dive.
			//So you will not be able to.

			//Check if velocity is lower than dive treshold
			if (this.Velocity.sqrMagnitude <= this.Flying.DiveVelocityLimit * this.Flying.DiveVelocityLimit)
				//If so, you cannot pitch.
				this.Flying.PitchControl = PitchControl.None; //Can Not pitch.
			else
				flying.PitchControl = PitchControl.Both;
		} else if (this.Velocity.sqrMagnitude > this.Flying.DiveVelocityLimit * this.Flying.DiveVelocityLimit + 3) {
			// When the nose is not pointing up, full pitch needs a squared speed above the limit
			// squared plus 3. With a DiveVelocityLimit of 5 that is a squared speed of 28, or a
			// speed of about 5.29.
			this.Flying.PitchControl = PitchControl.Both;
		} else {
			// Below that speed only positive pitch input is accepted.
			this.Flying.PitchControl = PitchControl.Positive;
		}

		//Now do it depending on the pitchcontrol
		if (PointingUpwards ()) {
			//While in the dive treshold, we want it to be force diving
			if (this.Velocity.sqrMagnitude < this.Flying.DiveVelocityLimit * this.Flying.DiveVelocityLimit) {
				// When pointing up and slower than the dive limit, pitch is forced at DiveSpeed
				// and input is ignored.
				hVelocity += new Vector3 (this.Flying.DiveSpeed, 0, 0);
			} else if (this.Flying.PitchControl == PitchControl.Both) {
				hVelocity += new Vector3 (this.input.y * this.Flying.VerticalTurnSpeed, 0, 0);
			} else if (this.Flying.PitchControl == PitchControl.Positive) {
				// Positive mode lets pitch input through only when input.y is above zero, and
				// otherwise adds nothing.
				hVelocity += input.y > 0 ? new Vector3 (this.input.y * this.Flying.VerticalTurnSpeed, 0, 0) : Vector3.zero;
					
			}
		} else {
			if (this.Flying.PitchControl == PitchControl.Both) {
				hVelocity += new Vector3 (this.input.y * this.Flying.VerticalTurnSpeed, 0, 0);
			} else if (this.Flying.PitchControl == PitchControl.Positive) {
				hVelocity += input.y > 0 ? new Vector3 (this.input.y * this.Flying.VerticalTurnSpeed, 0, 0) : Vector3.zero;

			}
		}
		#endregion

		// Yaw always follows the smoothed horizontal input.
		hVelocity += new Vector3 (0, this.input.x * this.Flying.HorizontalTurnSpeed, 0);
		// Pushes roll back toward zero. A z angle of 20 adds -20 times StabilizeSpeed, and 340
		// adds +20 times StabilizeSpeed, so both correct by the same amount toward level.
		if (this.CachedTransform.localRotation.eulerAngles.z > 0 && this.CachedTransform.localRotation.eulerAngles.z <= 180) {
			hVelocity += Vector3.forward * -this.CachedTransform.localRotation.eulerAngles.z * this.Flying.StabilizeSpeed;
		} else if (this.CachedTransform.localRotation.eulerAngles.z <= 360 && this.CachedTransform.localRotation.eulerAngles.z > 180) {
			hVelocity += Vector3.forward * (360f - this.CachedTransform.localRotation.eulerAngles.z) * this.Flying.StabilizeSpeed;
		}



		// Pitch limits: between 280 and 300 degrees on x, further negative pitch is cancelled, and
		// between 70 and 90 degrees, further positive pitch is cancelled.
		if (this.CachedTransform.localEulerAngles.x < 300 && this.CachedTransform.localEulerAngles.x > 280 && hVelocity.x < 0) {
			hVelocity.x = 0;
		}
		if (this.CachedTransform.localEulerAngles.x > 70 && this.CachedTransform.localEulerAngles.x < 90 && hVelocity.x > 0) {
			hVelocity.x = 0;
		}

		return hVelocity;
	}

	#endregion

	#region Jump & Living

	///<summary>Makes the player jump.</summary>
	public void Jump (Vector3 velocity, Vector3 dir)
	{
		// JumpDir has to be set before the single-argument Jump runs, because that overload reads
		// it.
		this.Jumping.JumpDir = dir;
		this.Movement.Velocity = Jump (velocity);
	}

	///<summary>Makes the player jump.</summary>
	public Vector3 Jump (Vector3 velocity)
	{
		// Sets the jumping flags, works out the launch velocity and raises OnJump before
		// returning. It does not assign Movement.Velocity, so callers of this overload must do
		// that themselves.
		this.Grounded = false;
		this.Jumping.IsJumping = true;
		// For a straight-up jump, horizontal speed is kept and vertical speed is replaced by the
		// launch speed. Any other direction replaces the whole velocity with that direction at
		// movement speed times the run scale.
		if (this.Jumping.JumpDir == Vector3.up) {
			velocity.y = 0;
			velocity += this.Jumping.JumpDir * this.CalculateJumpVerticalSpeed (this.Jumping.BaseHeight);
		} else {
			velocity = this.Jumping.JumpDir.normalized * this.Movement.MovementSpeed.Value * this.Movement.MovementRunSpeedScale.Value;
		}
		RaiseOnJump (new PlayerEventArgs (this));
		return velocity;
	}
	#endregion

	#region Rotation

	/// <summary>
	/// Turns only around the vertical axis: pitch is removed from the target, and the rotation is
	/// blended by delta time times TurnRate rather than snapping.
	/// </summary>
	public void LookAtMovementDirection ()
	{
		if (this.Movement.Velocity.Horizontal() == Vector3.zero)
			return;
		if (!Mathf.Approximately (this.Movement.Velocity.x, 0) || !Mathf.Approximately (this.Movement.Velocity.z, 0)) {
			Quaternion target = Quaternion.LookRotation (this.Movement.Velocity.normalized);
			Vector3 targetEuler = target.eulerAngles;
			targetEuler.x = 0;
			target.eulerAngles = targetEuler;
			this.CachedTransform.rotation = Quaternion.Lerp (this.CachedTransform.rotation, target, TimeManager.GlobalDeltaTime * this.Movement.TurnRate);
		}
	}

	public void LookAt(Vector3 point){
		// Snaps at once to face the point's horizontal direction, with world up as the up vector.
		this.CachedTransform.rotation = Quaternion.LookRotation(((Vector3)(point - this.transform.position)).Horizontal().normalized, Vector3.up);
	}

	#endregion

	#region Gravity

	/// <summary>
	/// Adds gravity scaled by mass and delta time. For example, gravity 20, mass 1 and a delta of
	/// 0.02 give 0.4 per frame.
	/// </summary>
	public Vector3 ApplyGravity (Vector3 velocity)
	{
		
		if (this.Grounded) {
			// When grounded, any upward speed is dropped before gravity is added, so the player
			// keeps pressing into the ground.
			velocity.y = Mathf.Min (0, velocity.y) - this.Movement.Gravity * this.Characteristics.Mass * TimeManager.GlobalDeltaTime;
		} else {
			if (this.Movement.UseGravity) {
				// In the air the base is Movement.Velocity.y, not the y of the velocity passed in.
				// Both cases are clamped to MaxFallSpeed afterwards.
				velocity.y = this.Movement.Velocity.y - this.Movement.Gravity * this.Characteristics.Mass * TimeManager.GlobalDeltaTime;
			}
			velocity.y = Mathf.Max (velocity.y, -this.Movement.MaxFallSpeed);	
		}


		return velocity;
	}

	#endregion

	#region Movement

	/// <summary>
	/// Applies input movement velocity, so that the player moves towards a 'desired velocity'.
	/// It will ignore the current velocities on x and z axis, if not grounded.
	/// </summary>
	/// <returns>The input velocity change.</returns>
	/// <param name="velocity">Reference velocity.</param>
	public Vector3 ApplyInputVelocityChange (Vector3 velocity)
	{
		// The desired direction is the camera-relative input, with length 1, or 0 when there is no
		// input.
		Vector3 desiredVelocity = GetDesiredHorizontalVelocity ();
		if (Grounded) {
			// On the ground the direction is bent to follow the slope, and the returned velocity
			// becomes exactly that direction with any upward part removed. In the air the result
			// is the input velocity with y set to zero.
			desiredVelocity = AdjustVectorToNormal (desiredVelocity, GroundNormal);
		} else {
			velocity.y = 0;
		}
		Vector3 velocityChangeVector = desiredVelocity - velocity;
		if (Grounded) {
			velocity += velocityChangeVector;
		}
		if (Grounded) {
			velocity.y = Mathf.Min (velocity.y, 0);
		}
		return velocity;
	}
	#endregion

	public void Teleport (Vector3 v, TeleportMode mode = TeleportMode.Velocity)
	{
		// Velocity mode moves the transform directly, not through the controller, and records the
		// offset. Point mode turns a target position into an offset: from (0,0,0) to (3,0,4) gives
		// the offset (3,0,4).
		switch (mode) {
		case TeleportMode.Velocity:
			this.CachedTransform.position += v;
			this.teleportVector += v;
			break;
		case TeleportMode.Point:
			Vector3 telVector = v - this.CachedTransform.position;
			Teleport (telVector, TeleportMode.Velocity); //Send as velocity.
			break;
		}
	}

	public enum TeleportMode
	{
		Velocity,
		Point
	}

	#region Velocity Update

	/// <summary>
	/// Measures real velocity from the frame's displacement minus teleports, then limits it against
	/// what the active state left in Movement.Velocity, so the measured horizontal speed can only
	/// shrink or keep that value.
	/// </summary>
	public void UpdateVelocity ()
	{
		Vector3 prevH = this.Velocity.Horizontal();
		Vector3 prevV = this.Velocity.Vertical();
		this.Movement.Velocity = (this.CachedTransform.position - this.teleportVector - this.Movement.lastPosition) / TimeManager.GlobalDeltaTime;
		// Movement starting from rest is detected on the raw measured velocity, before the
		// projection below.
		if (this.lastVelocity.Horizontal() == Vector3.zero && this.Velocity.Horizontal() != Vector3.zero) {
			RaiseOnStartedMove(new PlayerEventArgs(this));
		}
		// With no requested horizontal speed, any measured horizontal drift is thrown away.
		if (prevH == Vector3.zero) {
			this.Movement.Velocity = this.Movement.Velocity.Vertical();
		} else {
			Vector3 nextH = this.Velocity.Horizontal();
			// The measured horizontal velocity is projected onto the requested one and the factor
			// clamped to between 0 and 1. Requested (4,0,0) and measured (3,0,2) give k = 12/16 =
			// 0.75, which leaves (3,0,0).
			float k = Vector3.Dot (nextH, prevH) / prevH.sqrMagnitude;
			this.Movement.Velocity = prevH * Mathf.Clamp01 (k) + this.Velocity.Vertical ();
		}
		// A measured drop more than 0.001 below the previous vertical speed, with a negative
		// result, is replaced by the previous vertical speed. For example, a previous speed of -2
		// and a measured -5 gives -2.
		if (this.Movement.Velocity.y < prevV.y - 0.001) {
			if (this.Movement.Velocity.y < 0) {
				this.Movement.Velocity = this.Velocity.Horizontal () + prevV;
			}
		}
	}

	#endregion

	#region Respawn
	/// <summary>
	/// Clears both the smoothed flight input and the raw move input.
	/// </summary>
	public void ResetInput ()
	{
		this.input = Vector2.zero;
		this.Movement.inputRaw = Vector2.zero;
		this.Movement.inputMoveDirection = Vector3.zero;
	}

	public void ResetAcceleration ()
	{
		this.Movement.Acceleration = Vector3.zero;
	}

	/// <summary>
	/// Zeroes velocity and resets the measurement base and teleport offset, so the next
	/// UpdateVelocity measures from the current position.
	/// </summary>
	public void ResetVelocity ()
	{
		this.Movement.Velocity = Vector3.zero;
		this.Movement.lastPosition = this.CachedTransform.position;
		this.teleportVector = Vector3.zero;
		// Move(Vector3.zero) is called in both branches. A disabled controller is enabled only for
		// that call and then disabled again, so its enabled flag is left as it was.
		if (!this.Controller.enabled) {
			this.Controller.enabled = true;

			this.Controller.Move (Vector3.zero);

			this.Controller.enabled = false;
		} else {
			this.Controller.Move (Vector3.zero);
		}
	}
	public void ResetHorizontalVelocity()
	{
		// Keeps only the vertical part of the velocity and clears the teleport offset.
		this.Movement.Velocity = movement.Velocity.Vertical();
		this.Movement.lastPosition = CachedTransform.position.Vertical();
		teleportVector = Vector3.zero;
	}
	#endregion

	#region  Knockback

	public void ApplyKnockback (Vector3 force)
	{
		// Only records the knockback. Nothing is moved here; the states read these fields.
		this.Knockback.IsKnockingBack = true;
		this.Knockback.Force = force;
	}

	#endregion

	#region Emissions

	public void SetArmGlow (float strength = 7.5f)
	{
		// Does nothing when the body material cannot be found. The default strength is 7.5.
		Material m = this.HumanFormSet.BodyMaterial.GetMaterial ();
		if (m != null)
			m.SetFloat (ARM_EMISSION_PARAM, strength);
	}

	#endregion

	#region IK
	/// <summary>
	/// Look at the specified position.
	/// </summary>
	/// <param name="position">Position.</param>
	public void IKLookAt(Vector3 position){
		// Moves the shared IK target, aims AimIK at it and starts a weight fade. IKResetLookAt
		// starts the same fade with the start and end weights swapped.
		this.IKTarget.transform.position = position;
		this.AimIK.solver.target = this.IKTarget.transform;
		StartCoroutine(IKUtility.FadeIKWeight(this.AimIK.GetIKSolver(), 0.00f, 1f, 0.45f));
	}

	/// <summary>
	/// Stop looking at the position
	/// </summary>
	public void IKResetLookAt(){
		StartCoroutine(IKUtility.FadeIKWeight(this.AimIK.GetIKSolver(), 1f, 0.00f, 0.45f));
	}
	#endregion

	public void SetParent (Transform parent)
	{
		// Detaching to the root marks the object to survive scene loads again and resets its scale
		// to one.
		this.transform.parent = parent;
		if (parent == null) {
			DontDestroyOnLoad (this.gameObject);
			this.transform.localScale = Vector3.one;
		}
	}

	public void Render (bool value)
	{
		// Both form models get the same active flag; SetRenderers switches the human and bird
		// renderers separately.
		this.HumanFormSet.ModelReference.SetActive (value);
		this.BirdFormSet.ModelReference.SetActive (value);
	}

	public void Freeze ()
	{
		// Freezing stops input, movement and Update, disables the controller and clears Grounded.
		// Unfreeze restores the first four but leaves Grounded to the states.
		AllowInput = false;

		MovementAllowed = false;

		this.enabled = false;
		this.Controller.enabled = false;
		this.Grounded = false;
	}

	public void Unfreeze ()
	{
		AllowInput = true;

		MovementAllowed = true;

		this.enabled = true;
		this.Controller.enabled = true;
	}

	#region Movement calculations



	private void RecordInput ()
	{
		// With input blocked, the move direction reads zero, so states see no input.
		if (!AllowInput) {
			this.Movement.inputRaw = Vector2.zero;
			this.Movement.inputMoveDirection = Vector3.zero;

			return;
		}

		Vector2 v2 = this.MoveAbility.Value;
		this.Movement.inputRaw = new Vector2 (v2.x, v2.y);
		// Normalizing makes any tilt count as full strength: a stick at (0.3, 0) becomes (1, 0,
		// 0), and a zero stick stays zero.
		this.Movement.inputMoveDirection = new Vector3 (this.Movement.inputRaw.x, 0, this.Movement.inputRaw.y);
		this.Movement.inputMoveDirection.Normalize ();

	}

	/// <summary>
	/// Makes sure the velocity will not exceed the max slope angle.
	/// </summary>
	public Vector3 ClampVectorToMaxSlope(Vector3 hVelocity, Vector3 groundNormal)
	{
		// Only changes downward movement on ground with an upward normal. The angle from straight
		// down is raised to at least MaxVelocitySlope while the speed is kept. With a limit of 60,
		// a direction 30 degrees from down is tilted to 60 degrees.
		Vector3 hDir = hVelocity.normalized;
		if (groundNormal.y > 0 && hDir.y < 0) { //If you are grounded and going down, then clamp it
			float angle = Vector3.Angle (hDir, Vector3.down);
			Vector3 cross = Vector3.Cross (Vector3.down, hDir);
			angle = Mathf.Max (angle, this.Movement.MaxVelocitySlope);
			Vector3 newDir = Quaternion.AngleAxis (angle, cross) * Vector3.down;
			return newDir * hVelocity.magnitude;
		}
		return hVelocity;
	}

	private Vector3 GetDesiredHorizontalVelocity ()
	{
		// Needs a camera tagged MainCamera, because Camera.main is null without one. The camera's
		// rotation maps the input direction into the world.
		return Camera.main.transform.TransformDirection (this.Movement.inputMoveDirection);
	}

	/// <summary>
	/// Adjusts the given vector to the normal, if the normal is valid. (value.y is > 0)
	/// </summary>
	/// <returns>The to normal.</returns>
	/// <param name="hVelocity">Vertical velocity.</param>
	/// <param name="groundNormal">Normal.</param>
	public Vector3 AdjustVectorToNormal (Vector3 hVelocity, Vector3 groundNormal)
	{
		// The sideways axis is up crossed with the velocity, and crossing it with the normal gives
		// the same heading laid along the slope. On flat ground (0,0,1) stays (0,0,1). A zero or
		// purely vertical input gives zero.
		Vector3 sideways = Vector3.Cross (Vector3.up, hVelocity);
		return Vector3.Cross (sideways, groundNormal).normalized * hVelocity.magnitude;
	}

	/// <summary>
	/// Calculates the jump vertical speed.
	/// </summary>
	/// <returns>The jump vertical speed.</returns>
	/// <param name="targetJumpHeight">Height the character will reach being a jump, for a 1 unit tall character.</param>
	private float CalculateJumpVerticalSpeed (float targetJumpHeight)
	{
		// Solves v² = 2·a·h with a = gravity times mass, the same acceleration ApplyGravity uses.
		// For example, a height of 1, gravity 20 and mass 1 give about 6.32.
		return Mathf.Sqrt (2 * targetJumpHeight * this.Movement.Gravity * this.Characteristics.Mass);
	}

	#endregion

	public void SetRenderers (bool human, bool bird, bool lantern)
	{
		// The true argument also finds renderers on inactive children.
		Renderer[] rend = this.HumanFormSet.ModelReference.GetComponentsInChildren<Renderer> (true);
		foreach (Renderer rRend in rend) {
			rRend.enabled = human;
		}
		rend = this.BirdFormSet.ModelReference.GetComponentsInChildren<Renderer> (true);
		foreach (Renderer rRend in rend) {
			rRend.enabled = bird;
		}
		this.LanternWrapper.Lantern.SetRenderer (lantern, true);
	}

	#region Checkers

	public bool PointingUpwards ()
	{
		// True when x lies between 270 and 360, or below 10, so a nearly level nose also counts.
		return this.cachedTransform.localRotation.eulerAngles.x < 360   //Local rotation x is less than 360deg,
			&& this.cachedTransform.localRotation.eulerAngles.x > 270   // and higher than 270deg
			|| this.cachedTransform.localRotation.eulerAngles.x < 10; //Or lower than 10deg.
	}

	///<summary>Checks if grounded</summary>
	public bool IsGrounded ()
	{
		// Judges ground only by the normal, not by the Grounded flag, so a cleared zero normal
		// reads as not grounded.
		return this.GroundNormal.y > 0.01; 
	}

	/// <summary>
	/// Checks if the slope is too steep.
	/// </summary>
	/// <returns><c>true</c> if sloped is too steep; otherwise, <c>false</c>.</returns>
	/// <param name="yNormal">Y normal.</param>
	public bool TooSteep (float yNormal)
	{
		// Uses the controller's own slopeLimit as the threshold.
		return this.TooSteep (yNormal, this.Controller.slopeLimit);
	}
	/// <summary>
	/// Checks if the slope is too steep.
	/// </summary>
	/// <returns><c>true</c> if too steep; otherwise, <c>false</c>.</returns>
	/// <param name="yNormal">Y normal.</param>
	/// <param name="slopeLimit">Slope limit.</param>
	public bool TooSteep (float yNormal, float slopeLimit)
	{
		// A normal with y near 0 never counts as too steep. Otherwise, with a 45 degree limit the
		// threshold is about 0.707, so a normal y of 0.6 (about 53 degrees) is too steep.
		if (Mathf.Approximately (yNormal, 0)) {
			return false;
		}
		return yNormal <= Mathf.Cos (slopeLimit * Mathf.Deg2Rad);
	}

	public bool IsInState(string name){
		// Both of these return safe defaults before Start has built the visitor.
		if(this.Visitor == null){
			return false;
		}
		return this.Visitor.IsInState(name);
	}

	public string GetCurrentState(){
		if(this.Visitor == null){
			return string.Empty;
		}
		return this.Visitor.CurrentState.Name;
	}

	#endregion

	#region Toggle Jump
	/// <summary>
	/// Flags enum: Both is Left and Right combined.
	/// </summary>
	[Flags]
	public enum BankDirection{
		None = 0x0,
		Left = 0x1,
		Right = 0x2,
		Both = 0x3,
    }

    /// <summary>
    /// Plain enum that StepFlight writes to choose which pitch inputs are allowed.
    /// </summary>
    public enum PitchControl{
		None = 0x0,
		Positive = 0x1,
		Both = 0x2
	}

	/// <summary>
	/// Allows the player to jump.
	/// </summary>
	/// <param name="value">Value.</param>
	public void AllowJump (bool value)
	{
		this.JumpingAllowed = value;
	}

	/// <summary>
	/// Allows the player to jump.
	/// </summary>
	/// <param name="delay">Delay.</param>
	/// <param name="value">Value.</param>
	public IEnumerator AllowJump (float delay, bool value)
	{
		// Does nothing unless it is run with StartCoroutine. The same holds for the other delayed
		// overloads below.
		yield return new WaitForSeconds (delay);

		AllowJump (value);
	}
	#endregion

	#region Toggle State Change

	/// <summary>
	/// Allows the player to Change state.
	/// </summary>
	/// <param name="value">Value.</param>
	public void AllowChangeOfState (bool value)
	{
		this.ChangeStateAllowed = value;
	}

	/// <summary>
	/// Allows the player to change state.
	/// </summary>
	/// <param name="delay">Delay.</param>
	/// <param name="value">Value.</param>
	public IEnumerator AllowChangeOfState (float delay, bool value)
	{
		yield return new WaitForSeconds (delay);

		AllowChangeOfState (value);
	}

	/// <summary>
	/// Allows the player to change velocity.
	/// </summary>
	/// <param name="value">Value.</param>
	public void AllowMovement (bool value)
	{
		this.MovementAllowed = value;
	}

	/// <summary>
	/// Allows the player to change velocity.
	/// </summary>
	/// <param name="delay">Delay.</param>
	/// <param name="value">Value.</param>
	public IEnumerator AllowMovement (float delay, bool value)
	{
		yield return new WaitForSeconds (delay);

		AllowMovement (value);
	}

	#endregion

	#region Transitions

	public IEnumerator ChangeModel (float delay, GameObject modelRef)
	{
		// Raised before the delay so the interaction transition stays blocked while the model
		// change waits.
		this.IsTransforming = true;
		yield return new WaitForSeconds (delay);
		//Don't change model when Referencing a non set variable
		if (this.HumanFormSet.ModelReference == null || this.BirdFormSet.ModelReference == null)
			yield break;

		// Turns on the first skinned mesh of the chosen model and turns off the other's. A
		// reference that matches neither model changes no renderer but still clears
		// IsTransforming.
		if (modelRef == this.HumanFormSet.ModelReference) {
			SkinnedMeshRenderer sHuman = this.HumanFormSet.ModelReference.GetComponentInChildren<SkinnedMeshRenderer> ();
			SkinnedMeshRenderer sBird = this.BirdFormSet.ModelReference.GetComponentInChildren<SkinnedMeshRenderer> ();

			if (sHuman != null) {
				sHuman.enabled = true;
			}
			if (sBird != null) {
				sBird.enabled = false;
			}
		} else if (modelRef == this.BirdFormSet.ModelReference) {
			SkinnedMeshRenderer sHuman = this.HumanFormSet.ModelReference.GetComponentInChildren<SkinnedMeshRenderer> ();
			SkinnedMeshRenderer sBird = this.BirdFormSet.ModelReference.GetComponentInChildren<SkinnedMeshRenderer> ();

			if (sHuman != null) {
				sHuman.enabled = false;
			}
			if (sBird != null) {
				sBird.enabled = true;
			}
		}
		this.IsTransforming = false;
	}

	#endregion
	#region Interactables

	///<summary>Checks if the player has an interaction.</summary>
	public bool HasInteraction ()
	{
		// Counts every interaction currently in range.
		return interacts.Count > 0;
	}

	///<summary>Gets the primary interaction of the player, if it has one: otherwise returns a standard interactions.</summary>
	public Interactions.Interaction GetInteraction ()
	{
		// Always returns the first entry, whatever CurrentIndex says, and default when the list is
		// empty.
		return this.HasInteraction () ? this.interacts [0] : default(Interactions.Interaction);
	}

	#endregion

	#region Pausable & Saveable

	private void OnResume ()
	{
		// Disabling the component stops Update while paused. The state machine and velocity
		// measurement are frozen with it.
		this.enabled = true;
	}

	private void OnPause ()
	{
		this.enabled = false;
	}

	private void OnSaveConstruct (ISave save)
	{
		// Saves of any other type are ignored. The current state name is stored along with the
		// position and rotation.
		Save p_Save = (object)save as Save;
		if (p_Save != null) {
			p_Save.PlayerPos = this.CachedTransform.position;
			p_Save.PlayerRot = this.CachedTransform.rotation;
			p_Save.PlayerState = this.GetCurrentState();
		}
	}

	private void OnLoad (ISave save)
	{
		Save p_Save = (object)save as Save;
		if (p_Save != null) {
			// The controller is disabled while the transform is written, so the new position and
			// rotation apply directly to the transform.
			this.Controller.enabled = false;
			this.CachedTransform.position = p_Save.PlayerPos;
			this.CachedTransform.rotation = p_Save.PlayerRot;
			this.Controller.enabled = true;
		}
	}

	#endregion

	#region Lantern

	/// <summary>
	/// Owns the held lantern: its show and hide sequences, toggle cooldown and the right-hand IK
	/// offsets used for running and wall avoidance. Every member reaches the player through
	/// Player.Instance.
	/// </summary>
	[Serializable]
	public class LanternContainer
	{
		[SerializeField]
		private Lantern lantern;
		/// <summary>
		/// Minimum number of seconds between accepted toggles.
		/// </summary>
		[SerializeField]
		private float toggleCooldown = 1f;
		/// <summary>
		/// Starts at 0, so the first toggle is accepted once Time.time reaches the cooldown.
		/// </summary>
		private float lastToggleTime;
		[SerializeField]
		private AnimatorTrigger equip, unequip;
		[SerializeField]
		private Vector3 lanternRunningOffset = new Vector3(0f, 0f, 1f);
		[SerializeField]
		private LayerMask avoidanceMask = ~(1 << 2);
		[SerializeField]
		private float maxIkOffsetLength = 1.0f;
		/// <summary>
		/// Used as the forward distance of the capsule cast in CheckForWall.
		/// </summary>
		[SerializeField]
		private float avoidenceRadius = 0.2f;
		/// <summary>
		/// Set by CheckForWall; while it is true, SetRunOffset eases back to the rest position
		/// instead of the running offset.
		/// </summary>
		[SerializeField]
		private bool usingWallIk;
		/// <summary>
		/// Rest local position of the right-hand IK target, captured at Initialize.
		/// </summary>
		private Vector3 lanternIkOrgPosition;
		/// <summary>
		/// Handles to the running IK blends, kept so ResetRoutines can stop them before a new blend
		/// starts.
		/// </summary>
		private Coroutine chainRoutine;
		private Coroutine effectorPositionRoutine;
		private Coroutine effectorRotationRoutine;

		public AnimatorTrigger Equip{
			get{
				return this.equip;
			}
		}

		public AnimatorTrigger Unequip{
			get{
				return this.unequip;
			}
		}

        public bool IsShowing {get; private set;}

		public bool IsTransitioning {get; private set;}

		public Lantern Lantern {
			get {
				return this.lantern;
			}
		}

		/// <summary>
		/// Needs Player.Instance and a lantern to be set, since InstantHide uses the lantern
		/// without a null check, unlike Show and Hide.
		/// </summary>
		public void Initialize ()
		{
			this.StoreOrgPosition ();
			this.InstantHide ();

		}



		public void StoreOrgPosition(){
			// Records the right-hand effector target's local position as the rest pose that the
			// other methods offset from.
			lanternIkOrgPosition = Player.Instance.ikContainer.Ik.solver.rightHandEffector.target.localPosition;
		}

		/// <summary>
		/// Changes Position to running offset.
		/// </summary>
		/// <param name="value">If set to <c>true</c> value.</param>
		public void SetRunOffset(bool value){
			// Exactly one branch runs on each call, easing the hand target by 10 times delta time,
			// about 0.17 at 60 fps, toward the running offset or back to rest.
			if (value && !usingWallIk) {
				if (Player.Instance.ikContainer.Ik.solver.rightHandEffector.target != null) {
					Player.Instance.ikContainer.Ik.solver.rightHandEffector.target.localPosition = Vector3.Lerp(Player.Instance.ikContainer.Ik.solver.rightHandEffector.target.localPosition, lanternIkOrgPosition + lanternRunningOffset, 10f * TimeManager.GlobalDeltaTime);
				}
			} else if (!value || usingWallIk) {
				if (Player.Instance.ikContainer.Ik.solver.rightHandEffector.target != null) {
					Player.Instance.ikContainer.Ik.solver.rightHandEffector.target.localPosition = Vector3.Lerp(Player.Instance.ikContainer.Ik.solver.rightHandEffector.target.localPosition, lanternIkOrgPosition, 10f * TimeManager.GlobalDeltaTime);
				}
			}
		}

		/// <summary>
		/// Checks forward to see if the player's lantern would collide with a wall.
		/// </summary>
		public void CheckForWall(){
			// A capsule 0.49 tall with radius 0.14 is placed 0.3 below and behind the hand's rest
			// position, in player space, and cast forward over avoidenceRadius.
			float height = 0.49f; // Height of check capsule, upper and lower origin calculated below
			float radius = 0.14f; // Radius of capsule cast

			// Offset applied when calculating raycast origins
			Vector3 raycastOffset = new Vector3 (0, -0.3f, -0.3f);

			// Origin Points for the capsule cast
			Vector3 raycastOrigin = Player.Instance.CachedTransform.position + Player.Instance.CachedTransform.TransformDirection(lanternIkOrgPosition + raycastOffset);

			Vector3 raycastOrigin1 = raycastOrigin + Vector3.up * height * 0.5f;
			Vector3 raycastOrigin2 = raycastOrigin + Vector3.down * height * 0.5f;

			// Direction of the capsule cast
			Vector3 raycastDirection = Player.Instance.CachedTransform.forward;

			// IK Correction
			Vector3 addedIkOffset = new Vector3(0,0,0);

			float wallOffsetMagnitude = 0.0f;
			Vector3 wallIkMovement = Vector3.zero;

			RaycastHit hit;
			if(Physics.CapsuleCast (raycastOrigin1, raycastOrigin2, radius, raycastDirection, out hit, avoidenceRadius, avoidanceMask, QueryTriggerInteraction.Ignore)){
				// Set position of hit to same height as origin point to preserve offset on the Y axis
				Vector3 hitPoint = hit.point;
				// The hit is flattened to the origin's height, so the push away from the wall
				// stays horizontal.
				hitPoint.y = raycastOrigin.y;

				wallIkMovement = Player.Instance.CachedTransform.WorldToLocal (raycastOrigin - hitPoint, TransformType.Direction).normalized;
				// Max and then ClampMagnitude both use maxIkOffsetLength, so a hit gives an offset
				// of that length. With the defaults, a hit at 0.1 gives max(0.15, 1.0) = 1.0.
				wallOffsetMagnitude = Mathf.Max (avoidenceRadius - hit.distance + 0.05f, maxIkOffsetLength);
			}

			addedIkOffset += wallIkMovement * wallOffsetMagnitude;

			// Determines wether wall IK should actually be applied.
			this.usingWallIk = addedIkOffset != Vector3.zero;

			// Apply correction to solver position of the right hand limb, limiting it according to wall IK limits
			if (Player.Instance.ikContainer.Ik.solver.rightHandEffector.target != null) {
				addedIkOffset = Vector3.ClampMagnitude (addedIkOffset, maxIkOffsetLength);
				Player.Instance.ikContainer.Ik.solver.rightHandEffector.target.localPosition = lanternIkOrgPosition + addedIkOffset;
			}
		}

		/// <summary>
		/// Shows the lantern in steps: lock jump and transform, play equip and fade in layer 3;
		/// after 0.5 s, activate the lantern, swap layer 3 for layer 4 and blend the right-hand IK
		/// up; scale the lantern to one; then unlock.
		/// </summary>
		public void Show ()
		{
			if (this.Lantern == null || this.IsShowing) {
				return;
			}
			this.IsTransitioning = true;

			// Captured before locking, so a transform lock held by other code is not released at
			// the end.
			bool couldTransform = !Player.Instance.TransformAbility.Locked;

			Player.Instance.StartCoroutine (Player.Instance.Chain(
				Extensions.Action(delegate {
					Player.Instance.JumpAbility.Lock();
					Player.Instance.TransformAbility.Lock();
					this.Equip.SetTrigger ();
					// Layer 3 is the equip lantern layer and layer 4 the wield layer.
					MecanimUtility.BlendLayer (Player.Instance.HumanFormSet.AnimatorReference, 3, 0, 1, 0.4f, 0);
				}),
				Extensions.Wait (0.5f),
				Extensions.Action (delegate {
					// Earlier blends are stopped first so they do not fight the new ones.
					this.ResetRoutines (Player.Instance);
					this.Lantern.gameObject.SetActive (true);
					MecanimUtility.BlendLayer (Player.Instance.HumanFormSet.AnimatorReference, 3, 1, 0, 0.4f, 0);
					MecanimUtility.BlendLayer (Player.Instance.HumanFormSet.AnimatorReference, 4, 0, 1, 0.4f, 0);
					this.effectorPositionRoutine = IKUtility.BlendEffectorPositionWeight (Player.Instance, Player.Instance.ikContainer.Ik.solver.rightHandEffector,  0, 0.6f , 0.4f);
					this.effectorRotationRoutine = IKUtility.BlendEffectorRotationWeight (Player.Instance, Player.Instance.ikContainer.Ik.solver.rightHandEffector,  0, 0.9f, 0.4f);
					this.chainRoutine = IKUtility.BlendChainWeight (Player.Instance, Player.Instance.ikContainer.Ik.solver.rightArmChain, 0f, 1f, 0.4f);
					// The lantern counts as showing, and the event fires, before the scale-up
					// finishes.
					this.IsShowing = true;
					Player.Instance.RaiseOnLanternToggle(new LanternToggledEventArgs(Player.Instance, true));
				}
				),
				Extensions.Scale (Lantern.transform, Lantern.transform.localScale, Vector3.one, 0.15f),
				Extensions.Action (delegate {
					Player.Instance.JumpAbility.Unlock();
					if(couldTransform)
						Player.Instance.TransformAbility.Unlock();
					this.IsTransitioning = false;
				})
			));
		}

		/// <summary>
		/// Hides the lantern in reverse: stop blends, fade layer 3 in and layer 4 out, play unequip
		/// and blend the IK weights to zero; after 0.25 s shrink the lantern to a tenth; then turn
		/// off layer 3 and deactivate the lantern. No abilities are locked.
		/// </summary>
		public void Hide ()
		{
			if (this.Lantern == null || !this.IsShowing) {
				return;
			}

			this.IsTransitioning = true;
			Player.Instance.StartCoroutine (Player.Instance.Chain(
				Extensions.Action(delegate {
					this.ResetRoutines (Player.Instance);
					MecanimUtility.BlendLayer (Player.Instance.HumanFormSet.AnimatorReference, 3, 0, 1, 0.4f, 0);
					MecanimUtility.BlendLayer (Player.Instance.HumanFormSet.AnimatorReference, 4, 1, 0, 0.4f, 0);
					this.Unequip.SetTrigger ();
					this.effectorPositionRoutine = IKUtility.BlendEffectorPositionWeight (Player.Instance, Player.Instance.ikContainer.Ik.solver.rightHandEffector, 0.6f, 0, 0.4f);
					this.effectorRotationRoutine = IKUtility.BlendEffectorRotationWeight (Player.Instance, Player.Instance.ikContainer.Ik.solver.rightHandEffector, 0.9f, 0, 0.4f);
					this.chainRoutine = IKUtility.BlendChainWeight (Player.Instance, Player.Instance.ikContainer.Ik.solver.rightArmChain, 1f, 0f, 0.4f);
				}),
				Extensions.Wait (0.25f),
				Extensions.Scale (Lantern.transform, Lantern.transform.localScale, Vector3.one * 0.1f, 0.15f),
				Extensions.Action (delegate {
					MecanimUtility.BlendLayer (Player.Instance.HumanFormSet.AnimatorReference, 3, 1, 0, 0.4f, 0);
					this.Lantern.gameObject.SetActive (false);
					this.IsShowing = false;
					Player.Instance.RaiseOnLanternToggle(new LanternToggledEventArgs(Player.Instance, false));
					this.IsTransitioning = false;
				})
			));
		}

		/// <summary>
		/// Skips all animation, setting layer and IK weights straight to zero. It raises the hidden
		/// event even when the lantern was already hidden.
		/// </summary>
		public void InstantHide(){
			this.ResetRoutines (Player.Instance);
			this.Lantern.gameObject.SetActive (false);
			this.IsShowing = false;
			this.IsTransitioning = false;
			Player.Instance.HumanFormSet.AnimatorReference.SetLayerWeight (3, 0f);
			Player.Instance.HumanFormSet.AnimatorReference.SetLayerWeight (4, 0f);
			Player.Instance.ikContainer.Ik.solver.rightArmChain.bendConstraint.weight = 0f;
			Player.Instance.ikContainer.Ik.solver.rightHandEffector.positionWeight = 0f;
			Player.Instance.ikContainer.Ik.solver.rightHandEffector.rotationWeight = 0f;
			Player.Instance.RaiseOnLanternToggle (new LanternToggledEventArgs(Player.Instance, false));
		}

		/// <summary>
		/// StopCoroutine must be called on the MonoBehaviour that ran the coroutines; every caller
		/// here passes Player.Instance.
		/// </summary>
		private void ResetRoutines(MonoBehaviour caller){
			if (this.chainRoutine != null) {
				caller.StopCoroutine (this.chainRoutine);
			}
			if(this.effectorPositionRoutine != null)
				caller.StopCoroutine (this.effectorPositionRoutine);
			if (this.effectorRotationRoutine != null)
				caller.StopCoroutine (this.effectorRotationRoutine);
		}

		/// <summary>
		/// Ignored without a lantern or when LanternIsAvailable is false. A toggle at 10.0 with the
		/// default 1 second cooldown blocks presses until 11.0, and rejected presses do not restart
		/// the cooldown.
		/// </summary>
		public void Toggle ()
		{
			if (this.Lantern == null || !Player.Instance.LanternIsAvailable) {
				return;
			}
			float time = Time.time;
			if (this.lastToggleTime + this.toggleCooldown <= time) {
				if (this.IsShowing) {
					this.Hide ();
				} else {
					this.Show ();
				}
				this.lastToggleTime = time;
			}

		}
	}
	#endregion

	#region Events
	///<summary>Invokes all function subscribed to OnLanded.</summary>
	public virtual void RaiseOnLanded (PlayerEventArgs obj)
	{
		// The handler is copied to a local first, so an unsubscribe between the null check and the
		// call cannot leave it null. Every Raise method below follows the same pattern.
		var handler = this.OnLanded;
		if (null != handler) {
			handler (obj);
		}
	}

	///<summary>Invokes all function subscribed to OnTransform.</summary>
	public virtual void RaiseOnTransform (TransformEventArgs obj)
	{
		var handler = this.OnTransform;
		if (null != handler) {
			handler (obj);
		}
	}

	///<summary>Invokes all function subscribed to OnStartedMove.</summary>
	protected virtual void RaiseOnStartedMove (PlayerEventArgs obj)
	{
		var handler = this.OnStartedMove;
		if (null != handler) {
			handler (obj);
		}
	}

	///<summary>Invokes all function subscribed to OnJump.</summary>
	protected virtual void RaiseOnJump (PlayerEventArgs obj)
	{
		var handler = this.OnJump;
		if (null != handler) {
			handler (obj);
		}
	}

	///<summary>Invokes all function subscribed to OnFlap.</summary>
	public virtual void RaiseOnFlap (PlayerEventArgs obj)
	{
		var handler = this.OnFlap;
		if (null != handler) {
			handler (obj);
		}
	}

	///<summary>Invokes all function subscribed to OnBank.</summary>
	public virtual void RaiseOnBank (BankEventArgs obj)
	{
		var handler = this.OnBank;
		if (null != handler) {
			handler (obj);
		}
	}
	///<summary>Invokes all function subscribed to OnLanternToggle.</summary>
	protected virtual void RaiseOnLanternToggle (LanternToggledEventArgs obj)
	{
		var handler = this.OnLanternToggle;
		if (null != handler) {
			handler (obj);
		}
	}

	/// <summary>
	/// Carries whether the lantern ended up shown or hidden.
	/// </summary>
	public class LanternToggledEventArgs : PlayerEventArgs
	{
		public LanternToggledEventArgs (Player player, bool isShowing) : base (player)
		{
			this.IsShowing = isShowing;
		}

		public bool IsShowing { get; set; }
	}

	/// <summary>
	/// Carries which bank direction or directions were used.
	/// </summary>
	public class BankEventArgs : PlayerEventArgs
	{
		public BankEventArgs (Player player, BankDirection direction) : base (player)
		{
			this.Direction = direction;
		}

		public BankDirection Direction { get; set; }
	}

	/// <summary>
	/// Carries the form the player changed into.
	/// </summary>
	public class TransformEventArgs : PlayerEventArgs
	{
		public TransformEventArgs (Player player, PlayerState state) : base (player)
		{
			this.State = state;
		}

		public PlayerState State { get; set; }
	}

	/// <summary>
	/// Base argument type holding the player that raised the event.
	/// </summary>
	public class PlayerEventArgs : EventArgs
	{
		public PlayerEventArgs (Player player){
			this.Player = player;
		}

		public Player Player {get; set;}
	}

	public enum PlayerState{
		Human,
		Bird
	}

	#endregion

	#region Change Form

	/// <summary>
	/// Changes the player from bird to human.
	/// </summary>
	public void ChangeToHuman ()
	{
		// Jumps straight to Freefalling, skipping every guard. Freefalling sits under the Human
		// branch, so this leaves bird form.
		this.visitor.InstantChangeState(Player.STATE_FREEFALLING);
	}

    #endregion


	#region Settings
	/// <summary>
	/// Re-reads cached settings after every settings save.
	/// </summary>
	private void OnSettingsUpdated (object sender, SavedEventArgs savedEventArgs){
		CacheSettings();
	}

	private void CacheSettings(){
		this.invertY.CacheValue();
	}

	#endregion

	#region Interactables Collection

	/// <summary>
	/// List of interactions currently in range, with no duplicates. It raises one event when the
	/// list goes from empty to non-empty and another when it becomes empty again.
	/// </summary>
	[Serializable]
	public class Interactables: Interactions.IInteractableCollection
	{
		[SerializeField]
		[ReadOnly]
		private List<Interactions.Interaction> availableInteractions = new List<Interactions.Interaction> ();
		/// <summary>
		/// Clamped when an item is removed; adding never changes it.
		/// </summary>
		private int currentIndex;

		public int CurrentIndex {
			get {
				return this.currentIndex;
			}
			set {
				currentIndex = value;
			}
		}

		public Interactions.Interaction this [int index] {
			get {
				// Index bounds are checked only by the underlying list.
				return availableInteractions [index];
			}
		}

		public int Count {
			get {
				return availableInteractions.Count;
			}
		}

		public event Action<Interactions.Interaction> OnInteractAvailable;

		public event Action OnInteractUnavailable;

		#region IInteractableCollection implementation

		public bool AddAvailableInteraction (Interactions.Interaction interactable)
		{

			// A duplicate returns false and raises nothing. The availability event fires only when
			// the list was empty, before the item is added.
			if (!availableInteractions.Contains (interactable)) {
				if (availableInteractions.Count == 0 && this.OnInteractAvailable != null)
					this.OnInteractAvailable (interactable);
				availableInteractions.Add (interactable);
				return true;
			}
			return false;
		}

		public bool RemoveAvailableInteraction (Interactions.Interaction interactable)
		{
			if (!availableInteractions.Contains (interactable))
				return false;

			if (availableInteractions.Remove (interactable)) {
				// The unavailable event fires only when the last item goes. The index is then
				// clamped: with three items and index 2, a removal leaves index 1, and an empty
				// list gives 0.
				if (availableInteractions.Count == 0 && this.OnInteractUnavailable != null)
					this.OnInteractUnavailable ();
				this.currentIndex = Mathf.Clamp (this.currentIndex, 0, availableInteractions.Count == 0 ? 0 : availableInteractions.Count - 1);
				return true;
			}
			return false;
		}
		#endregion
	}
	#endregion
}
