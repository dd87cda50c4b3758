/*
 * Requests a storage save five real-time seconds after the teleporter places the player, and again
 * when the tutorial finishes, but only once a new or continued game session has started. Awake
 * wires the game, storage, teleporter and tutorial events, and whichever session event fires first
 * unsubscribes both session handlers. hasRequestedSave blocks further requests until a promise
 * from the storage's OnStartedSaving event completes and OnSaved clears the flag.
 */
using System.Collections;
using UnityEngine;
using WelviDex.Storage;
using WelviDex.Promises;

public class AutoSave : MonoBehaviour {
	private bool hasRequestedSave = false;
	private bool isSessionRunning = false;

	private IStorage storage;

	private Coroutine autoSaveWaitRoutine = null;

	void Awake ()
	{
		DontDestroyOnLoad(gameObject);

		storage = ServiceLocator.Resolve<IStorage>();

		Game.OnNewGame += OnGameStarted;
		Game.OnContinuedGame += OnGameContinued;

		// Any save the storage starts, not only ones made here, clears hasRequestedSave when its
		// promise is done.
		storage.OnStartedSaving += (IPromise promise) => {
			promise.Done(OnSaved);
		};

		// Register the game for teleporter reset
		Singleton<Teleporter>.Instance.OnPlayerWasPlaced += OnPlayerWasPlaced;
		Tutorial.OnTutorialFinished += TrySave;

		hasRequestedSave = false;
		isSessionRunning = false;
	}

	void OnDestroy ()
	{
		if (autoSaveWaitRoutine != null)
		{
			StopCoroutine(autoSaveWaitRoutine);
		}

		if (Singleton<Teleporter>.Instance != null)
		{
			Singleton<Teleporter>.Instance.OnPlayerWasPlaced -= OnPlayerWasPlaced;
		}
	}

	void OnGameContinued(ISave save)
	{
		Game.OnNewGame -= OnGameStarted;
		Game.OnContinuedGame -= OnGameContinued;
		isSessionRunning = true;
	}

	void OnGameStarted()
	{
		Game.OnNewGame -= OnGameStarted;
		Game.OnContinuedGame -= OnGameContinued;
		isSessionRunning = true;
	}

	void OnSaved()
	{
		hasRequestedSave = false;
	}

	void RequestSave()
	{
		hasRequestedSave = true;
		storage.Save();
	}

	void OnPlayerWasPlaced(UnityEngine.SceneManagement.Scene scene)
	{
		// Usually we're "tinkering" with many instances of the player, reset it.
		if (autoSaveWaitRoutine != null)
		{
			StopCoroutine(autoSaveWaitRoutine);
		}

		// Each placement restarts the countdown, so a burst of placements leads to a single save
		// attempt five seconds after the last one.
		autoSaveWaitRoutine = StartCoroutine(WaitAndTrySave(5));
	}

	IEnumerator WaitAndTrySave(float waitTime)
	{
		// WaitForSecondsRealtime ignores Time.timeScale, so the countdown still runs while the
		// game is paused or slowed.
		yield return new WaitForSecondsRealtime(waitTime);
		TrySave();
	}

	void TrySave()
	{
		// Skips while a save is still pending or before a session has begun;
		// PersistenceUtils.CanCurrentlySave is then checked as a further gate.
		if (hasRequestedSave || !isSessionRunning)
		{
			return;
		}

		if (!PersistenceUtils.CanCurrentlySave())
		{
			return;
		}

		RequestSave();
	}
}
