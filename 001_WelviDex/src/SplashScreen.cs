/*
 * Shows the splash sprites in order, fading each one with an alpha curve over splashDisplayTime.
 * It then fades to black and loads the main menu. A Skip action, bound to a controller button and
 * Escape, cuts the current splash short. Update drives the whole sequence with three flags:
 * allowedToShow, showingSplash and transitioning.
 */
using System.Collections;
using System.Collections.Generic;
using InControl;
using UnityEngine;
using UnityEngine.UI;

public class SplashScreenActionSet : PlayerActionSet
{
	public SplashScreenActionSet ()
	{
		Skip = CreatePlayerAction ("Skip");
	}

	public PlayerAction Skip { get; private set; }
}

public class SplashScreen : MonoBehaviour
{

	public Sprite[] splashSprites;
	private Image image;
	private SplashScreenActionSet actionSet;

	/// <summary>
	/// White with zero alpha, so the image is hidden but keeps its tint when alpha rises.
	/// </summary>
	private static Color Clear = new Color (1, 1, 1, 0);
	private Coroutine splashRoutine;
	private Queue<Sprite> splashQueue;

	private bool allowedToShow;
	public float splashDisplayTime = 2f;
	private bool showingSplash;

	[SerializeField]
	private AnimationCurve
		splashAlphaCurve = AnimationCurve.EaseInOut (0f, 0f, 1, 1);

	private bool transitioning;

	private Image Image {
		get {
			if (image == null) {
				image = GetComponent<Image> ();
			}
			return image;
		}
	}

	private void Awake ()
	{
		actionSet = new SplashScreenActionSet ();
		actionSet.Skip.AddDefaultBinding (InputControlType.Action1);
		actionSet.Skip.AddDefaultBinding (Key.Escape);
		splashQueue = new Queue<Sprite> ();

		foreach (var s in splashSprites) {
			splashQueue.Enqueue (s);
		}
		Image.color = Clear;
	}

	IEnumerator Start ()
	{
		yield return new WaitForEndOfFrame ();
		// Waits one frame so the first splash does not begin during startup.
		allowedToShow = true;
	}

	private void Update ()
	{
		if (showingSplash) {
			// Skips are ignored until the image is past 0.25 alpha, so an input at the very start
			// does not skip a splash that has not been seen. This check runs even before
			// allowedToShow is set.
			if (Image.color.a > 0.25f && actionSet.Skip.WasPressed) {
				SkipSplash ();
			}
		}
		if (!allowedToShow) {
			return;
		}
		if (splashQueue.Count == 0) {
			// transitioning is never reset, so the transition coroutine starts only once.
			if (!transitioning && !showingSplash) {
				StartCoroutine (Transition ());
			}
		} else {
			if (showingSplash == false) {
				ShowSplash (splashQueue.Dequeue ());
			}
		}
	}

	private void SkipSplash ()
	{
		if (!showingSplash) {
			return;
		}
		if (splashRoutine != null) {
			StopCoroutine (splashRoutine);
		}

		Image.color = Clear;
		showingSplash = false;
	}

	private void ShowSplash (Sprite splash)
	{
		showingSplash = true;
		Image.overrideSprite = splash;
		splashRoutine = StartCoroutine (ShowSplashImage ());
	}

	private IEnumerator ShowSplashImage ()
	{
		float enterTime = Time.unscaledTime;

		var percentage = 0f;
		while (percentage < 1f) {
			var timeSinceStart = Time.unscaledTime - enterTime;
			// Uses unscaled time, so a paused timescale does not stall the splash. With
			// splashDisplayTime 2, at one second percentage is 0.5, and the default ease curve
			// gives alpha 0.5.
			percentage = timeSinceStart / splashDisplayTime;

			var color = Image.color;
			color.a = splashAlphaCurve.Evaluate (percentage);
			Image.color = color;

			yield return new WaitForEndOfFrame ();
		}
		// The loop stops once percentage reaches 1, and clearing the flag lets Update dequeue the
		// next sprite.
		showingSplash = false;
	}

	private IEnumerator Transition ()
	{
		transitioning = true;

		ScreenFade.FadeAlpha (0, 1, 0.25f, Color.black);

		// Gives the 0.25-second screen fade time to finish before the level load starts.
		yield return new WaitForSeconds (0.5f);

		Singleton<Teleporter>.Instance.LoadLevel ("mainmenu", false, 2.25f);
	}
}
