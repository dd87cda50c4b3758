/*
 * Runs the tutorial as a chain of parts. Each part is a StaggeredTutorialObjective built in Awake:
 * its start action usually unlocks an ability and shows translated labels through the
 * TutorialAssistant, and its end action hides them. Start locks those abilities and freelook so
 * that each part grants its own. A call to StartObjective(part) starts the objective and
 * subscribes the one handler that watches for that part's action. Each handler completes the
 * current objective, and Transform, Flap, Bank and EnterFreelookCam chain the next part after a
 * delay. Completing ResetChaseCam, or calling Finish, records the finish quest, raises
 * OnTutorialFinished and destroys this object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Quests;

public class Tutorial : Singleton<Tutorial> {

	/// <summary>
	/// COUNT only sets the dictionary capacity in Awake. Lantern gets no objective, so starting it
	/// is silently ignored and TutorialIs always returns false for it.
	/// </summary>
	public enum TutorialPart {
		Move,
		Jump,
		Lantern,
		Transform,
		Flap,
		Bank,
		EnterFreelookCam,
		ResetChaseCam,
		COUNT
	}

    [Header("Action labels")]
	[SerializeField]
	private string moveLabel;
	[SerializeField]
	private string jumpLabel;
	[SerializeField]
	private string transformLabel;
	[SerializeField]
	private string flapLabel;
	[SerializeField]
	private string bankLabel;
	[SerializeField]
	private string enterFreelookLabel;
	[SerializeField]
	private string resetChaseLabel;
    
    [Header("Condition labels")]
	[SerializeField]
	private string jumpingConditionLabel;
	[SerializeField]
	private string flyingConditionLabel;

	/// <summary>
	/// Static so that TutorialIs and FinishedTransformTutorial can be queried without an instance.
	/// Awake rebuilds it, and the static reference outlives this object's destruction.
	/// </summary>
	private static Dictionary<TutorialPart, TutorialObjective> objectives;
	/// <summary>
	/// Holds the objective started most recently. The move, jump, transform, flap and bank handlers
	/// complete it without checking its part, which is why each part subscribes only its own
	/// handler.
	/// </summary>
	private TutorialObjective currentObjective;

	private TutorialAssistant tutorialAssistant;

	public static event Action OnTutorialFinished;

	private Player player;
	private CameraController cameraController;

	/// <summary>
	/// Value passed to Wait before a chained part starts, so the next part appears this long after
	/// the previous one completes.
	/// </summary>
	private float chainDelay = 2.5f;

	private const string TUTORIAL_FINISHED_QUEST = "tutorialFinish";

    /// <summary>
    /// True from an objective's Start until CompleteObjective. While it is set, every
    /// StartObjective request is refused, so parts never overlap.
    /// </summary>
    public bool InProgress { get; private set; }

	/// <summary>
	/// The lambdas read tutorialAssistant and cameraController only when they run, and those fields
	/// are assigned in Start, so no objective may start before Start. Every objective passes 2.0 as
	/// its start delay and 0 as its end delay.
	/// </summary>
	protected override void Awake() {
		base.Awake();
		objectives = new Dictionary<TutorialPart, TutorialObjective>((int)TutorialPart.COUNT);

		objectives [TutorialPart.Move] = new StaggeredTutorialObjective (
            TutorialPart.Move,
			(p) => {
				p.MoveAbility.Unlock();
				string action = moveLabel.Translate ();
				tutorialAssistant.ShowLayout (action, TutorialPart.Move, string.Empty );
			},
			(p) => {
				tutorialAssistant.Hide();
			}, 2.0f, 0);

		objectives [TutorialPart.Jump] = new StaggeredTutorialObjective (
            TutorialPart.Jump,
			(p) => {
				p.JumpAbility.Unlock();
                string action = jumpLabel.Translate();
                tutorialAssistant.ShowLayout (action, TutorialPart.Jump, string.Empty);
			},
			(p) => {
				tutorialAssistant.Hide();
			}, 2.0f, 0);

		objectives [TutorialPart.Transform] = new StaggeredTutorialObjective (
            TutorialPart.Transform,
			(p) => {
				p.TransformAbility.Unlock();
                string action = transformLabel.Translate();
                string condition = jumpingConditionLabel.Translate();
                tutorialAssistant.ShowLayout (action, TutorialPart.Transform, condition);
			},
			(p) => {
				tutorialAssistant.Hide();
			}, 2.0f, 0);

		objectives [TutorialPart.Flap] = new StaggeredTutorialObjective (
            TutorialPart.Flap,
			(p) => {
				p.FlapAbility.Unlock();
                string action = flapLabel.Translate();
                tutorialAssistant.ShowLayout (action, TutorialPart.Flap, string.Empty);
			},
			(p) => {
				tutorialAssistant.Hide();
			}, 2.0f, 0);

		objectives [TutorialPart.Bank] = new StaggeredTutorialObjective (
            TutorialPart.Bank,
			(p) => {
				p.BankLeftAbility.Unlock();
				p.BankRightAbility.Unlock();
                string action = bankLabel.Translate();
                tutorialAssistant.ShowLayout (action, TutorialPart.Bank, string.Empty);
			},
			(p) => {
				tutorialAssistant.Hide();
			}, 2.0f, 0);

		objectives [TutorialPart.EnterFreelookCam] = new StaggeredTutorialObjective (
            TutorialPart.EnterFreelookCam,
			(p) => {
				cameraController.Freelook.Unlock();
                string action = enterFreelookLabel.Translate();
                string condition = flyingConditionLabel.Translate();
				tutorialAssistant.ShowLayout (action, TutorialPart.EnterFreelookCam, condition);
			},
			(p) => {
				tutorialAssistant.Hide();
			}, 2.0f, 0);

		objectives [TutorialPart.ResetChaseCam] = new StaggeredTutorialObjective (
            TutorialPart.ResetChaseCam,
			(p) => {
				string action = resetChaseLabel.Translate();
                string condition = flyingConditionLabel.Translate();
				tutorialAssistant.ShowLayout (action, TutorialPart.ResetChaseCam, condition);
			},
			(p) => {
				tutorialAssistant.Hide();
			}, 2.0f, 0);

	}

	/// <summary>
	/// Locks every ability the parts unlock, plus freelook, so the player can only do something
	/// once its part has begun.
	/// </summary>
	public void Start() {
		tutorialAssistant = GameObject.FindObjectOfType<TutorialAssistant>();

		cameraController = Singleton<CameraController>.Instance;
		player = Player.Instance;
		player.JumpAbility.Lock();
		player.MoveAbility.Lock();
		player.TransformAbility.Lock();
		player.BankLeftAbility.Lock ();
		player.BankRightAbility.Lock ();
		player.FlapAbility.Lock();
		cameraController.Freelook.Lock();
	}

	/// <summary>
	/// Ends the tutorial early. It removes every handler (removing one that was never added does
	/// nothing), unlocks bank, flap and freelook, and then tears down the same way the last part
	/// does. Move, jump and transform are not unlocked here.
	/// </summary>
	public void Finish() {
		player.OnStartedMove -= OnPlayerMoved;
		player.OnJump -= OnPlayerJump;
		player.OnTransform -= OnPlayerTransform;
		player.OnFlap -= OnPlayerFlap;
		player.OnBank -= OnPlayerBank;
		cameraController.OnBirdCameraStateChanged -= OnCameraControllerBirdStateChanged;

		player.BankLeftAbility.Unlock();
		player.BankRightAbility.Unlock();
		player.FlapAbility.Unlock();
		cameraController.Freelook.Unlock();

		DestroyTutorial ();
	}

	/// <summary>
	/// The quest is set before the event is raised, so OnTutorialFinished listeners already see
	/// IsFinished report true.
	/// </summary>
	private void DestroyTutorial() {
		QuestManager.SetQuest(TUTORIAL_FINISHED_QUEST, Quest.QuestStatus.Completed);
		tutorialAssistant.Hide ();
		RaiseOnTutorialFinished ();
		Destroy(gameObject);
	}

	private static void RaiseOnTutorialFinished() {
		if (OnTutorialFinished != null) {
			OnTutorialFinished();
		}
	}

	/// <summary>
	/// Entry point for triggers and chained parts. It does nothing while a part runs, for parts
	/// without an objective, and for completed parts, so re-entering a trigger does not replay a
	/// part. Otherwise it starts the objective and then attaches the handler for its action.
	/// </summary>
	public void StartObjective(TutorialPart part) {
		if (InProgress) {
			WelviDex.Logger.Logger.Log("Tutorial already in progress, won't start " + part);
			return;
		}
		TutorialObjective objective;
		if (objectives.TryGetValue(part, out objective)) {
			if (objective.IsCompleted) {
                WelviDex.Logger.Logger.Log("Objective part " + part + " is already completed.");
				return;
			}
			StartObjective(player, objective);
			switch (part) {
			case TutorialPart.Move:
				player.OnStartedMove += OnPlayerMoved;
				break;
			case TutorialPart.Jump:
				player.OnJump += OnPlayerJump;
				break;

			case TutorialPart.Transform:
				player.OnTransform += OnPlayerTransform;
				break;

			case TutorialPart.Flap:
				player.OnFlap += OnPlayerFlap;
				break;

			case TutorialPart.Bank:
				player.OnBank += OnPlayerBank;
				break;
				
			// ResetChaseCam needs no case of its own: the camera handler attached here stays
			// attached until its ResetChaseCam branch removes it.
			case TutorialPart.EnterFreelookCam:
				cameraController.OnBirdCameraStateChanged += OnCameraControllerBirdStateChanged;
				break;
			}
		}
	}

	/// <summary>
	/// Any camera state change while a part is running counts. The first one completes EnterFreelookCam and chains
	/// ResetChaseCam. The next completes ResetChaseCam, detaches the handler and ends the tutorial.
	/// </summary>
	private void OnCameraControllerBirdStateChanged(CameraController.BirdCameraState birdCameraState) {
		if (!InProgress) {
			return;
		}
		if (currentObjective.Part == TutorialPart.EnterFreelookCam) {
			CompleteObjective(player, currentObjective);

			// The handler stays attached through this delay. A camera change during the delay is
			// dropped by the InProgress check, and the first change after ResetChaseCam starts
			// completes it.
			StartCoroutine (
				this.Chain( chainDelay.Wait(), Extensions.Action(()=>{
					StartObjective(TutorialPart.ResetChaseCam);
				}))
			);
		} else if(currentObjective.Part == TutorialPart.ResetChaseCam) {
			CompleteObjective (player, currentObjective);
			cameraController.OnBirdCameraStateChanged -= OnCameraControllerBirdStateChanged;

			DestroyTutorial ();
		}

	}

	/// <summary>
	/// Detaches before completing so that a second bank event cannot complete whichever objective
	/// is current next. Completion chains EnterFreelookCam.
	/// </summary>
	private void OnPlayerBank (Player.BankEventArgs args) {
		player.OnBank -= OnPlayerBank;
		CompleteObjective (player, currentObjective);

		StartCoroutine( 
			this.Chain( chainDelay.Wait(), Extensions.Action(()=> {
				StartObjective(TutorialPart.EnterFreelookCam);
			}))
		);
	}

	private void OnPlayerFlap (Player.PlayerEventArgs args) {
		player.OnFlap -= OnPlayerFlap;
		CompleteObjective (player, currentObjective);

		StartCoroutine( 
			this.Chain( chainDelay.Wait(), Extensions.Action(()=> {
				StartObjective(TutorialPart.Bank);
			}))
		);

	}

	/// <summary>
	/// Only a change into Bird counts. Any other transform leaves the handler attached and the part
	/// running. Completion chains Flap.
	/// </summary>
	private void OnPlayerTransform(Player.TransformEventArgs args) {
		if (args.State == Player.PlayerState.Bird) {
			player.OnTransform -= OnPlayerTransform;
			CompleteObjective (player, currentObjective);

			StartCoroutine( 
				this.Chain( chainDelay.Wait(), Extensions.Action(()=> {
					StartObjective(TutorialPart.Flap);
				}))
			);
		}
	}

	/// <summary>
	/// Move and Jump do not chain. The next part waits for a separate StartObjective call, such as
	/// one from a trigger.
	/// </summary>
	private void OnPlayerJump(Player.PlayerEventArgs args) {
		player.OnJump -= OnPlayerJump;
		CompleteObjective(player, currentObjective);
	}

	private void OnPlayerMoved(Player.PlayerEventArgs args) {
		player.OnStartedMove -= OnPlayerMoved;
		CompleteObjective(player, currentObjective);
	}

	/// <summary>
	/// InProgress is cleared before Complete so that a chained StartObjective is accepted once its
	/// delay ends.
	/// </summary>
	private void CompleteObjective(Player player, TutorialObjective objective) {
		InProgress = false;
		objective.Complete (player);
	}

	/// <summary>
	/// InProgress is set after Start so the start action runs first. This overload does not check
	/// for completion, which the public overload does.
	/// </summary>
	private void StartObjective(Player player, TutorialObjective objective) {
		if (InProgress) {
			return;
		}
        
		currentObjective = objective;

		currentObjective.Start(player);
		InProgress = true;
	}

	/// <summary>
	/// Returns false, whatever status is asked for, when Awake has not built the dictionary or the
	/// part has no entry, as with Lantern.
	/// </summary>
	public static bool TutorialIs(TutorialPart part, TutorialObjective.ObjectiveStatus status) {
		if (objectives == null || !objectives.ContainsKey(part) || objectives [part] == null) {
			return false;
		}
		return objectives [part].Status == status;
	}

	/// <summary>
	/// Returns true when the dictionary was never built. Otherwise it reports whether the Transform
	/// objective has completed.
	/// </summary>
	public static bool FinishedTransformTutorial() {
		if (objectives == null || objectives [TutorialPart.Transform] == null) {
			return true;
		}
		return objectives [TutorialPart.Transform].IsCompleted;
	}

    /// <summary>
    /// Depends on the quest written in DestroyTutorial, not on the objective dictionary.
    /// </summary>
    public static bool IsFinished() {
        return QuestManager.IsQuest(TUTORIAL_FINISHED_QUEST, Quest.QuestStatus.Completed);
    }

}
