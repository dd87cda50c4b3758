/*
 * Shows the sprite GUIResources maps to one serialized InControl control type.
 */
using UnityEngine;
using UnityEngine.UI;
using InControl;

public class ButtonActionSprite : ActionSprite 
{
	[SerializeField]
	private InputControlType button;

	protected override void ReplaceSprite()
	{
		Image.overrideSprite = GUIResources.GetSpriteForControlType(button);
	}
}
