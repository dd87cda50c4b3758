/*
 * Keeps an Image showing the sprite for the active input device. Subclasses supply ReplaceSprite,
 * which runs once at Start and again whenever InControl's active device changes.
 */
using InControl;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public abstract class ActionSprite : MonoBehaviour
{
	[SerializeField]
	private Image image;

	protected Image Image
	{
		get
		{
			return image;
		}
	}

	protected bool Alternative
	{
		get;
		set;
	}

	protected virtual void Awake()
	{
		image = GetComponent<Image>();

		InputManager.OnActiveDeviceChanged += OnDeviceChanged;
	}

	protected virtual void Start()
	{
		ReplaceSprite();
	}

	protected virtual void OnDestroy()
	{
		// Unsubscribing stops the static event from calling into a destroyed component.
		InputManager.OnActiveDeviceChanged -= OnDeviceChanged;
	}

	protected abstract void ReplaceSprite();

	private void OnDeviceChanged(InputDevice inputDevice)
	{
		ReplaceSprite();
	}
}
