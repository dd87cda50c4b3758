/*
 * Shows a countdown for a timed session and ends the session when it runs out. The object survives
 * scene loads and starts the countdown when the Teleporter reports the player was placed. Before
 * counting it waits 4 s, fades in over 2 s and waits 0.5 s more. Each frame Update recomputes the
 * seconds left and redraws the text only when that number drops. In the last 5 seconds the text
 * blinks toward red. At zero it fades out and asks the Teleporter to load "cleanup".
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using TMPro;
using UnityEngine.SceneManagement;

public class DemoTimer : MonoBehaviour {
	TextMeshProUGUI ui;
	CanvasGroup canvasGroup;

	[SerializeField]
	int minutes = 20;

	float startTime;
	bool started;

	int previousSecondsLeft;

	int totalSeconds;
	int secondsLeft;

	void Awake() {
		// The whole root is kept so the timer keeps running across the scene loads the Teleporter
		// triggers.
		DontDestroyOnLoad (transform.root.gameObject);

		ui = GetComponent<TextMeshProUGUI> ();
		canvasGroup = GetComponentInParent<CanvasGroup> ();
	}

	void Start() {
		Singleton<Teleporter>.Instance.OnPlayerWasPlaced += OnPlayerWasPlaced;
	}

	void OnDestroy() {
		if (Singleton<Teleporter>.Instance != null) {
			Singleton<Teleporter>.Instance.OnPlayerWasPlaced -= OnPlayerWasPlaced;
		}
	}

	void OnPlayerWasPlaced(Scene scene) {
		// EndSession clears started, so a later placement starts a fresh intro and countdown.
		if (!started) {
			canvasGroup.alpha = 0;
			ui.color = Color.white;

			StartCoroutine(
				this.Chain(
					Extensions.Wait(4f),
					Fade(0, 1f, 2f),
					Extensions.Wait(0.5f),
					Extensions.Action(ResetTimer)
				)
			);
		}
	}

	void ResetTimer() {
		startTime = Time.time;
		// int.MaxValue makes the first UpdateText call always write the text.
		previousSecondsLeft = int.MaxValue;
		started = true;
	}

	void Update() {
		if (!started)
			return;

		UpdateTimer ();
		UpdateText ();

		if (secondsLeft <= 0) {
			EndSession ();
		}
		else if (secondsLeft <= 5) {
			Blink ();
		}
	}

	void UpdateText() {
		if (secondsLeft < previousSecondsLeft) {
			// For example, 125 seconds left shows as "02:05".
			ui.text = string.Format ("{0:00}:{1:00}", secondsLeft / 60, secondsLeft % 60);
			previousSecondsLeft = secondsLeft;
		}
	}

	void UpdateTimer() {
		// Both times are rounded to whole seconds before subtracting: a start of 3.6 and a current
		// time of 10.4 give 10 - 4 = 6 elapsed.
		int elapsedSeconds = Mathf.RoundToInt(Time.time) - Mathf.RoundToInt(startTime);
		totalSeconds = minutes * 60;
		secondsLeft = totalSeconds - elapsedSeconds;
	}

	void Blink() {
		// PingPong runs between 0 and 0.5, so the colour swings at most halfway from white to red
		// and back, once per second.
		float interpolation = Mathf.PingPong (Time.time, 0.5f);
		Color lerped = Color.Lerp (Color.white, Color.red, interpolation);
		ui.color = lerped;
	}

	void EndSession() {
		// Clearing started stops Update, so EndSession runs only once per session.
		started = false;
		StartCoroutine (Fade(1f, 0f, 1f));
		Singleton<Teleporter>.Instance.LoadLevel ("cleanup", false, 2.25f);
	}

	IEnumerator Fade(float startAlpha, float endAlpha, float seconds) {
		float elapsedSeconds = 0;

		while (elapsedSeconds < seconds) {
			float alpha = Mathf.Lerp (startAlpha, endAlpha, elapsedSeconds / seconds);
			canvasGroup.alpha = alpha;
			// Unscaled time keeps the fade moving even when Time.timeScale is 0.
			elapsedSeconds += Time.unscaledDeltaTime;
			yield return null;
		}

		// The loop can stop short of the target, so the final alpha is set exactly.
		canvasGroup.alpha = endAlpha;
		yield return null;
	}
}
