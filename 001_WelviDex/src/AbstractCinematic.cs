/*
 * Base for components that react to the CinemaPlayer on the same GameObject. Enabling subscribes
 * to its start and finish events and disabling removes both. The default handlers unsubscribe
 * themselves, so each event is handled once per enable.
 */
using UnityEngine;

public abstract class AbstractCinematic : MonoBehaviour {
    private CinemaPlayer cinemaPlayer;
    public CinemaPlayer CinemaPlayer {
        get {
            if (cinemaPlayer == null) {
                cinemaPlayer = GetComponent<CinemaPlayer>();
            }
            return cinemaPlayer;
        }
    }
	
	private void OnEnable() {
    	SubscribeStart();
    	SubscribeFinish();
	}

    private void OnDisable() {
        UnsubscribeStart();
        UnsubscribeFinish();
    }

    /// <summary>
    /// An override that skips the base call stays subscribed until the component is disabled.
    /// </summary>
    protected virtual void OnFinishedPlaying(bool skipped) {
        UnsubscribeFinish();
    }
    
    protected virtual void OnStartedPlaying() {
        UnsubscribeStart();
    }
    
    protected void SubscribeStart() {
        CinemaPlayer.OnStartedPlaying += OnStartedPlaying;
    }
    protected void SubscribeFinish() {
        CinemaPlayer.OnFinishedPlaying += OnFinishedPlaying;
    }
    protected void UnsubscribeStart() {
        CinemaPlayer.OnStartedPlaying -= OnStartedPlaying;
    }
    protected void UnsubscribeFinish() {
        CinemaPlayer.OnFinishedPlaying -= OnFinishedPlaying;
    }
}
