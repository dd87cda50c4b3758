/*
 * An interaction on a stone. When the base class accepts an interactor, the stone's rim light
 * fades in, and it fades out again on removal. Triggering the interaction removes the stored
 * collection and plays a cinematic sequence.
 */
using UnityEngine;

using Interactions;

public class FoxStoneInteract : BaseInteraction {
	[SerializeField] private CinemaPlayer cinemaPlayer;
	[SerializeField] private RendererMaterial stoneRendererMaterial;

	private IInteractableCollection cl;

 	public void Start() {
		Interaction.AddEnterAction(Interact);
	}

	public override bool AddInteract(IInteractableCollection collection, GameObject interactingWith){
		var didAwake = base.AddInteract(collection, interactingWith);

		if(didAwake == true){
			// Kept so that Interact can later remove this same collection.
			cl = collection;

			var material = stoneRendererMaterial.GetMaterial();

			if(material != null){
				StartCoroutine(material.FadeMaterialFloat("_RimLight", 0f, 0f, 1f, 0.25f));
			}
			
		}

		return didAwake;
	}

	public override bool RemoveInteract(IInteractableCollection collection){
		var didRemove = base.RemoveInteract(collection);

		if(didRemove == true){
			var material = stoneRendererMaterial.GetMaterial();

			if(material != null){
				// Same fade as in AddInteract with the middle two arguments swapped, which
				// reverses its direction.
				StartCoroutine(material.FadeMaterialFloat("_RimLight", 0f, 1f, 0f, 0.25f));
			}
		}

		return didRemove;
	}

	public void Interact(){
		// Removal runs first, so the rim light starts fading out before the sequence plays.
		RemoveInteract(cl);

		cinemaPlayer.PlaySequence();
	}
}
