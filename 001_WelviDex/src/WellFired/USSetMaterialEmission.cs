/*
 * Sequencer event that, when fired, sets the emission of the material chosen by rendererMaterial
 * to a fixed HDR colour at once. Nothing happens if no material is found.
 */
using UnityEngine;

namespace WellFired
{
	[USequencerFriendlyName("Set Emission")]
	[USequencerEvent("Material/Set Emission")]
	public class USSetMaterialEmission : USEventBase
	{
		public RendererMaterial rendererMaterial;
		[ColorUsage(false, true, 0f, 8f, 0.125f, 3f)]
		public Color color = Color.white;

		public override void FireEvent()
		{
			Material material = rendererMaterial.GetMaterial();
			if (material != null)
			{
				material.SetEmission(color);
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
