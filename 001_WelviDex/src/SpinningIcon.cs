using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rotates the image on a curve of real time since startup, and limits the group alpha to 0.5.
/// </summary>
public class SpinningIcon : MonoBehaviour
{
	[SerializeField]
	private Image image;
	private RectTransform imageTransform;
	private CanvasGroup canvasGroup;

	[SerializeField]
	private AnimationCurve curve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);

	[SerializeField]
	private float startRotation = 405f;

	[SerializeField]
	private float endRotation = 45f;

	// Use this for initialization
	void Start ()
	{
		imageTransform = image.GetComponent<RectTransform>();
		canvasGroup = GetComponent<CanvasGroup>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The default curve covers times 0..1, so after the first second the angle stays at
		// endRotation unless the curve loops.
		imageTransform.rotation = Quaternion.Euler(
			0, 0, Mathf.Lerp(startRotation, endRotation,
									 curve.Evaluate(Time.realtimeSinceStartup)));

		// clamping alpha to not go above 50% - to not make the previous text entirel unreadable
		canvasGroup.alpha = Mathf.Clamp(canvasGroup.alpha, 0f, 0.5f);
	}
}
