/*
 * Hide fires every sun and moon hide trigger, then fades each glow material's emission to
 * sunMoonHideColor over one second.
 */
using UnityEngine;

public class SewerPuzzleHideSunMoon : MonoBehaviour
{
	[SerializeField] private AnimatorTrigger[] sunHideAnimation;
	[SerializeField] private AnimatorTrigger[] moonHideAnimation;
	[SerializeField] private RendererMaterial[] glowMaterials;
	[SerializeField] private Color sunMoonHideColor;
	
	void Start ()
	{
		
	}
	
	void Update () {
		
	}

	public void Hide()
	{
		// Sun triggers fire before moon triggers, all within the same call.
		foreach (var animTrigger in sunHideAnimation)
		{
			animTrigger.SetTrigger();
		}
		foreach (var animTrigger in moonHideAnimation)
		{
			animTrigger.SetTrigger();
		}

		foreach (var glowMat in glowMaterials)
		{
			StartCoroutine(glowMat.GetMaterial().FadeMaterialEmission(sunMoonHideColor, 1f));
		}
	}
}
