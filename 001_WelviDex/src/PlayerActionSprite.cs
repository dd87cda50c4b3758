/*
 * Shows the sprite GUIResources gives for a subclass-set PlayerAction and the Alternative flag.
 */
using UnityEngine;
using InControl;
using UnityEngine.UI;

public class PlayerActionSprite : ActionSprite 
{
	protected PlayerAction Action
	{
		get;
		set;
	}

	protected override void ReplaceSprite()
	{
		Image.overrideSprite = GUIResources.GetSpriteForAction(Action, Alternative);
	}
}
