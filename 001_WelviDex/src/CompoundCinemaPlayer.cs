/*
 * Starts every non-null sequence in its array through Cinema at once and treats them as one
 * cinematic. Each successful start adds to playCount. If any sequence started, the started event,
 * a single stop subscription and the player lockdown happen once. Each stop of one of these
 * sequences subtracts one, and at zero the finished event, quest step, player, camera and listener
 * restore, fade and unsubscribe run. Unlike CinemaPlayer, the player is always hidden and no pause
 * hooks are added.
 */
using System.Linq;
using UnityEngine;
using WellFired;

/// <summary>
/// A cinema player that can take multiple sequences.
/// </summary>
public class CompoundCinemaPlayer : AbstractCinemaPlayer {
    [SerializeField]
    private USSequencer[] sequences;
    
    //amount of times a sequence has been played
    private int playCount;
    
    public void Start() {
        //reset count. In case we reset scenes, etc
        playCount = 0;
        //if we're autoplay, play sequence
        if (autoPlay) {
            TryPlaySequence();
        }
    }

    //Play all sequences, but only subscribe once
    public override bool TryPlaySequence() {
        bool successfulStart = false;
        for (int i = 0; i < sequences.Length; i++) {
            USSequencer sequence = sequences[i];
            if (sequence == null) {
                continue;
            }

            bool hasStarted = Cinema.StartCinematic(sequence, skippable);
            if (hasStarted) {
                playCount++;
                successfulStart = true;
            }
        }

        if (successfulStart) {
            RaiseOnStartedPlaying();
            Debug.Log("Started sequence", this);
            // One subscription for the whole group, even when several sequences started.
            Cinema.OnCinemaStopped += OnCinemaStopped;

            //Disable the player
            Player player = Player.Instance;
            if (player != null) {
                player.ResetVelocity();
                player.MovementAllowed = false;
                player.SetRenderers(false, false, false);
                player.enabled = false;
                Debug.Log("Disabled player-related things", this);
            }
            return true;
        }
        return false;
    }
    
    //Careful about which sequence stopped
    private void OnCinemaStopped(USSequencer stoppedSequence) {
        // Stops of sequences outside this array leave the count untouched.
        if (!sequences.Contains(stoppedSequence)) {
            return;
        }
        
        playCount--;
        if (playCount == 0) {
            RaiseOnFinishedPlaying(false);
            if (QuestReference.QuestName != string.Empty) {
                if (QuestReference.Mode == Quests.QuestReference.QuestMode.GraphAction && QuestReference.GraphName != string.Empty) {
                    Quests.QuestManager.Continue(QuestReference);
                }
                else if (QuestReference.Mode == Quests.QuestReference.QuestMode.QuestAction) {
                    Quests.QuestManager.SetQuest(QuestReference);
                }
            }

            if (showPlayer) {
                Player player = Player.Instance;
                if (player != null) {
                    player.enabled = true;
                    player.SetRenderers(true, false, true);
                    player.MovementAllowed = true;
                    Debug.Log("Enabled player-related things", this);
                }
            }
            // Only the camera's enabled flag and its AudioListener are restored here; camera input
            // and the main listener are left as they are.
            CameraController.Instance.Camera.enabled = enableMainCamera;
            Debug.Log("Setting CameraController camera.enabled to " + enableMainCamera, this);

            AudioListener audioListener = CameraController.Instance.Camera.GetComponent<AudioListener>();
            if (audioListener != null) {
                audioListener.enabled = true;
            }
            if (fadeIn) {
                ScreenFade.FadeAlpha(1, 0, fadeTime, fadeColor);
            }
            
            // The handler stays attached until the last of the group stops.
            Cinema.OnCinemaStopped -= OnCinemaStopped;
        }
    }
}
