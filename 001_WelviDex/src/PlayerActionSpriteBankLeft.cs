/*
 * Shows the sprite for the character action set's BankLeft action.
 */
using UnityEngine;
using InControl;

	public class PlayerActionSpriteBankLeft : PlayerActionSprite 
	{
		protected override void Awake()
		{
			base.Awake ();
			Action = ActionSets.GetSet<CharacterActionSet>().BankLeft;
		}
	}
