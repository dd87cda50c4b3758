/*
 * Sequencer event that, when fired, starts a coroutine fading the chosen material's emission, in
 * the given colour, from start to end over the event's duration. Nothing happens if no material is
 * found.
 */
using UnityEngine;

namespace WellFired
{
	[USequencerFriendlyName("Fade Emission")]
	[USequencerEvent("Material/Fade Emission")]
	public class USFadeMaterialEmission : USEventBase
	{
		public RendererMaterial rendererMaterial;
		public float start, end;
		public Color color = Color.white;

		public override void FireEvent()
		{
			Material material = rendererMaterial.GetMaterial();
			if (material != null)
			{
				StartCoroutine(material.FadeMaterialEmission(color, start, end, Duration));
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
