/*
 * Shows the sprite for the assigned input module's cancel action, set before the first refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using InControl;

public class IncontrolCancelActionSprite : PlayerActionSprite
{
	[SerializeField]
	private InControlInputModule inputModule;
	
	protected override void Start()
	{
		if (inputModule != null)
		{
			Action = inputModule.CancelAction;
		}

		ReplaceSprite();
	}
}
