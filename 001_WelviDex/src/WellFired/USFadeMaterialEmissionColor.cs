/*
 * Sequencer event that, when fired, starts a coroutine fading the chosen material's emission to
 * the given colour over the event's duration. Nothing happens if no material is found.
 */
using UnityEngine;

namespace WellFired
{
	[USequencerFriendlyName("Fade Emission Color")]
	[USequencerEvent("Material/Fade Emission Color")]
	public class USFadeMaterialEmissionColor : USEventBase
	{
		public RendererMaterial rendererMaterial;
		/// <summary>
		/// Shows an HDR colour picker without alpha.
		/// </summary>
		[ColorUsage(false, true, 0f, 3f, 0.125f, 8f)]
		public Color color = Color.white;

		public override void FireEvent()
		{
			Material material = rendererMaterial.GetMaterial();
			if (material != null)
			{
				StartCoroutine(material.FadeMaterialEmission(color, Duration));
			}
		}

		public override void ProcessEvent(float deltaTime)
		{
		}

		public override void StopEvent()
		{
		}

		public override void UndoEvent()
		{
		}
	}
}
