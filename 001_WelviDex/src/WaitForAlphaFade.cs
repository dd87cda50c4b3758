/*
 * Yield instruction that waits until the graphic's alpha exactly equals target, and keeps waiting
 * for as long as the graphic is null.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaitForAlphaFade : CustomYieldInstruction
{
	private Graphic graphic;
	private float target;

	public WaitForAlphaFade(Graphic graphic, float target)
	{
		this.graphic = graphic;
		this.target = target;
	}

	public override bool keepWaiting
	{
		get
		{
			if (graphic == null)
				return true;

			return graphic.color.a != target;
		}
	}
}
