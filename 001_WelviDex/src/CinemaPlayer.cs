/*
 * Starts its USSequencer through Cinema and manages the game state around it. A successful start
 * raises the started event, listens for Cinema stops, freezes and disables the player, turns the
 * main audio listener off and hooks pause and resume. When Cinema reports that this same sequence
 * stopped, OnCinemaStopped disables the observer cameras, raises the finished event, restores the
 * player, quest, camera and listener, and removes every hook. hasStarted is set by the start calls
 * and cleared on stop or destroy, and it gates pause and resume.
 */
using System.Collections;
using System.Collections.Generic;
using Debug = UnityEngine.Debug;
using UnityEngine;
using WellFired;

using AudioListener = UnityEngine.AudioListener;

public class CinemaPlayer : AbstractCinemaPlayer {
    /// <summary>
    /// The sequence on this cinematic object
    /// </summary>
    [SerializeField]
    private USSequencer sequence;
    /// <summary>
    /// The setter is protected so subclasses can choose the sequence before it plays;
    /// VoidDreamCinemaPlayer assigns it in Awake.
    /// </summary>
    public USSequencer Sequence {
        get {
            return sequence;
        }
        protected set {
            sequence = value;
        }
    }
    
    //whether the cinematic has started
    private bool hasStarted;
    
    //the object which will handle pausing
    private IPausable pausable;
    //get the pausable object
    protected IPausable Pausable {
        get {
            // Fetched lazily as the Lite pausable. While PauseHandler is not ready this returns
            // null and tries again on the next access.
            if (pausable == null && PauseHandler.Initialized && PauseHandler.Instance != null) {
                PauseHandler.Instance.GetPausable(PauseHandler.PauseType.Lite, out pausable);
            }
            return pausable;
        }
    }
	
	protected virtual void Awake () {

	}
	
    /// <summary>
    /// Unity runs an IEnumerator Start as a coroutine; without autoPlay it ends at once and nothing
    /// plays.
    /// </summary>
    protected virtual IEnumerator Start() {
        if (autoPlay) {
            //required for first time load. This fixes an issue with the intro cinematic not playing until you looked at the intro sequence. May fail first time we enter a level
            yield return new WaitForEndOfFrame();
            PlaySequence();
        }
    }

    //Action to resume playing the cinematic
    private void OnResume() {
        // hasStarted keeps a pause or resume that arrives after the sequence stopped from touching
        // it.
        if (hasStarted) {
            sequence.Play();
        }
    }
    
    //Action to pause cinematic
    private void OnPause() {
        if (hasStarted) {
            sequence.Pause();
        }
    }

    private void OnDestroy() {
        //Make sure we aren't left with a reference listener
        Cinema.Clear();
        // If Pausable is first fetched here, no handlers were ever added to it; removing an absent
        // handler does nothing.
        if (PauseHandler.Initialized && Pausable != null) {
            Pausable.OnBeforePause -= OnPause;
            Pausable.OnAfterResume -= OnResume;
        }
        hasStarted = false;
    }
    
    /// <summary>
    /// Same steps as TryPlaySequence, but with no null check on sequence and no result. The
    /// NPC-driven cinematics call this method.
    /// </summary>
    public override void PlaySequence() {
        // If Cinema refuses the start, nothing below runs, so no stop handler or pause hook is
        // attached.
        hasStarted = Cinema.StartCinematic(sequence, skippable);
        if (hasStarted) {
            RaiseOnStartedPlaying();
            Cinema.OnCinemaStopped += OnCinemaStopped;


            Player player = Player.Instance;
            if (player != null) {
                player.ResetVelocity();
                player.MovementAllowed = false;
                if (hidePlayer) {
                    player.SetRenderers(false, false, false);
                }
                player.enabled = false;
            }

            // The main listener goes off two frames after the start rather than now;
            // OnCinemaStopped turns it back on.
            StartCoroutine(Extensions.Chain(this, 
                                            Extensions.WaitForFrames(2), 
                                            Extensions.Action(() => Singleton<MainAudioListener>.Instance.Listener.enabled = false)));

            // Pause hooks are added only when the pause handler is already initialized.
            if (Pausable != null) {
                Pausable.OnBeforePause += OnPause;
                Pausable.OnAfterResume += OnResume;
            }
        }
    }


	/// <summary>
	/// Returns false for a missing sequence without touching Cinema, otherwise Cinema's answer;
	/// CinematicTrigger disables itself only on true.
	/// </summary>
	public override bool TryPlaySequence() {
        if (sequence == null) {
            return false;
        }
        hasStarted = Cinema.StartCinematic(sequence, skippable);
        if (hasStarted) {
            RaiseOnStartedPlaying();
            Cinema.OnCinemaStopped += OnCinemaStopped;

            Player player = Player.Instance;
            if (player != null) {
                player.ResetVelocity();
                player.MovementAllowed = false;
                if (hidePlayer) {
                    player.SetRenderers(false, false, false);
                }
                player.enabled = false;
            }

            StartCoroutine(Extensions.Chain(this, 
                                            Extensions.WaitForFrames(2),
                                            Extensions.Action(() => Singleton<MainAudioListener>.Instance.Listener.enabled = false)));

            if (Pausable != null) {
                Pausable.OnBeforePause += OnPause;
                Pausable.OnAfterResume += OnResume;
            }
        }
        return hasStarted;
	}

    /// <summary>
    /// Disables the cameras used by the sequence's observer timelines
    /// </summary>
    protected void DisableCameras(USSequencer sequence) {
        // For each observer timeline, gathers the non-null keyframe cameras and turns off each
        // camera and its AudioListener. A camera used by several keyframes is simply disabled more
        // than once.
        if (sequence == null) {
            return;
        }
        
        foreach (var timelineContainer in sequence.TimelineContainers) {
            foreach (var timelineBase in timelineContainer.Timelines) {
                USTimelineObserver observer = timelineBase as USTimelineObserver;
                if (observer != null) {
                    List<Camera> cameras = new List<Camera>();
                    foreach (var observerKeyframe in observer.observerKeyframes) {
                        if (observerKeyframe.KeyframeCamera != null) {
                            cameras.Add(observerKeyframe.KeyframeCamera);
                        }
                    }

                    for (int i = 0; i < cameras.Count; i++) {
                        cameras[i].enabled = false;

                        AudioListener camListener = cameras[i].GetComponent<AudioListener>();
                        if (camListener != null) {
                            camListener.enabled = false;
                        }
                    }
                }
            }
        }
    }
    
    //When the sequence is done. Continue quests, re-enable player, etc.
    protected virtual void OnCinemaStopped(USSequencer stoppedSequence) {
        // Cinema reports every stopped sequence to all subscribers, so stops of other sequences
        // are ignored here.
        if (sequence != stoppedSequence) {
            return;
        }
        DisableCameras(sequence);

        // Reported as not skipped from this path.
        RaiseOnFinishedPlaying(false);
        hasStarted = false;

        // Without showPlayer, the player stays disabled, hidden and unable to move, as the start
        // left it.
        if (showPlayer) {
            Player player = Player.Instance;
            if (player != null) {
                player.enabled = true;
                player.SetRenderers(true, false, true);
                player.MovementAllowed = true;
            }
        }

        // An empty quest name means no quest change. GraphAction with a graph name continues the
        // graph, and QuestAction sets the quest. GraphAction without a graph name, or any other
        // mode, does nothing.
        if (QuestReference.QuestName != string.Empty) {
            if (QuestReference.Mode == Quests.QuestReference.QuestMode.GraphAction && QuestReference.GraphName != string.Empty) {
                Quests.QuestManager.Continue(QuestReference);
            }
            else if (QuestReference.Mode == Quests.QuestReference.QuestMode.QuestAction) {
                Quests.QuestManager.SetQuest(QuestReference);
            }
        }
        
        // The camera and its input follow enableMainCamera, while the main listener is re-enabled
        // in every case.
        CameraController.Instance.Camera.enabled = enableMainCamera;
        CameraController.Instance.TakesInput = enableMainCamera;
        Singleton<MainAudioListener>.Instance.Listener.enabled = true;

        AudioListener camListener = CameraController.Instance.Camera.GetComponent<AudioListener>();
        if (camListener != null) {
            camListener.enabled = true;
        }
        
        if (fadeIn) {
            ScreenFade.FadeAlpha(1, 0, fadeTime, fadeColor);
        }
        
        // The hooks come off last, so a later start subscribes them afresh.
        Cinema.OnCinemaStopped -= OnCinemaStopped;
        if (Pausable != null) {
            Pausable.OnBeforePause -= OnPause;
            Pausable.OnAfterResume -= OnResume;
        }
    }
}
