using Host;
using UnityEngine;

namespace Game.Tests
{
	/// <summary>Flat ground, the player at the origin and the camera behind it, with the puzzle's own objects.</summary>
	public abstract class PuzzleScene
	{
		protected global::Player player;
		protected CameraController camera;

		/// <summary>The scene, with the puzzle's quests known (undiscovered) before its objects wake.</summary>
		protected void Scene(string[] quests, System.Action more, params string[] pooled)
		{
			PlayerRig.Fresh(pooled);
			PuzzleRig.Quests(quests);
			player = PlayerRig.Standing(400f, more, out camera);
		}

		/// <summary>Steps onto (or off) a spot: the player is put there and takes a step.</summary>
		protected void StepTo(Vector3 spot)
		{
			player.Teleport(spot + new Vector3(0f, 0.85f, 0f), global::Player.TeleportMode.Point);
			Engine.Run(0.2f);
		}

		protected static Material Glow()
		{
			return new Material((Shader)null);
		}

		/// <summary>A renderer's material slot as the puzzle pieces hold it.</summary>
		protected static RendererMaterial Slot(GameObject owner, Material material)
		{
			MeshRenderer renderer = owner.GetComponent<MeshRenderer>() ?? owner.AddComponent<MeshRenderer>();
			renderer.sharedMaterial = material;
			RendererMaterial slot = new RendererMaterial();
			Engine.Set(slot, "renderer", renderer);
			Engine.Set(slot, "shared", true);
			return slot;
		}
	}
}
