using System.Collections.Generic;
using UnityEngine;
using MovementEffects;

public static class TeleporterUtility
{
	public struct RespawnConfiguration
	{
		public bool FadeOut { get; set; }
		public bool FadeIn { get; set; }
		public Color FadeOutColor { get; set; }
		public Color FadeInColor { get; set; }
	}

	/// <summary>
	/// Handles respawning the player. Function should be executed
	/// as a coroutine after handling the death sequence.
	/// </summary>
	public static IEnumerator<float> RespawnSequence(Player player, Timing timing, Vector3 position, Quaternion rotation, RespawnConfiguration config)
	{
		// Disable Camera
		Singleton<CameraController>.Instance.TakesInput = false;
		// Input is cleared along with disabling the controller so no held input carries over into
		// the respawn.
		Singleton<CameraController>.Instance.enabled = false;
		Singleton<CameraController>.Instance.ResetInput();

		// Cache some player state variables.
		var couldMove = player.MovementAllowed;
		// The lock state is recorded before locking, so only an ability that was unlocked gets
		// unlocked again at the end.
		var couldTransform = !player.TransformAbility.Locked;

		// Disable the player's ability to move and doing anything.
		player.Freeze();
		player.SpawnEffects = false;
		player.TransformAbility.Lock();

		// Fade out.
		if (config.FadeOut)
		{
			// Fades from 0 to 1 alpha over 1 second. Nothing below runs until the screen is fully
			// covered.
			var outFade = ScreenFade.FadeAlpha(0.0f, 1.0f, 1.0f, config.FadeOutColor);
			while (!outFade.IsFullyFaded)
				yield return 0f;
		}

		// Force player into human form.
		if (!player.IsInState("Human"))
		{
			// The player is unfrozen only for the form change and the height reset, then frozen
			// again.
			player.Unfreeze();
			player.ChangeToHuman();
			player.ForceControllerHeight(1.6f);
			player.Freeze();
		}

		// Load the area we're respawning in and make sure it's settled.
		player.CachedTransform.SetPositionAndRotation(position, rotation);
		player.ResetAcceleration();
		player.ResetVelocity();
		player.ResetInput();

		// Waits one frame, then suspends until every world piece has loaded and settled.
		yield return 0f;
		yield return timing.RunAndWaitUntilDone(WorldPiece.LoadAndSettleAll(), false);

		yield return 0;
		// Raised only after the world has settled, so listeners see the final area.
		Singleton<Teleporter>.Instance.RaiseOnRespawn();

		// Stop particles.
		var fx = GameObject.FindObjectOfType<CloudFX>();
		if (fx != null)
			fx.StopParticles();

		// Enabled the player to control.
		player.MovementAllowed = true;
		// Control returns before landing, so gravity can bring the player down onto the ground.
		player.enabled = true;
		player.Controller.enabled = true;

		// Wait while the player is falling.
		while (!player.IsInState("Grounded"))
			yield return 0;

		// Fix camera position and enable camera.
		Singleton<CameraController>.Instance.SetState("Grounded");
		Singleton<CameraController>.Instance.SetPosition(position);
		Singleton<CameraController>.Instance.enabled = true;

		// Disable camera
		yield return 0.0f;
		Singleton<CameraController>.Instance.enabled = false;

		// Re-set camera
		yield return 0.0f;
		Singleton<CameraController>.Instance.SetPosition(position);
		Singleton<CameraController>.Instance.InstantSnapBehind();
		yield return 0.0f;

		// Enable camera.
		Singleton<CameraController>.Instance.enabled = true;
		Singleton<CameraController>.Instance.TakesInput = true;

		yield return 0.0f;

		// Fade in.
		if (config.FadeIn)
		{
			// Reverses the cover fade over 1 second using the fade-in color.
			var inFade = ScreenFade.FadeAlpha(1.0f, 0.0f, 1.0f, config.FadeInColor);
			while (inFade.IsFaded)
				yield return 0f;
		}

		// Restore previous state variables.
		player.SpawnEffects = true;
		// Movement goes back to what it was before respawn, but input is always allowed again.
		player.MovementAllowed = couldMove;
		
		if (couldTransform)
		{
			player.TransformAbility.Unlock();
		}

		player.AllowInput = true;
	}
}
