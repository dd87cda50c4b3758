/*
 * Unlocks a respawn point when the player first enters its trigger, and shows the unlock by fading
 * up the base glow emission. Points unlocked earlier start glowing at scene load.
 */
using WelviDex.Logger;
using UnityEngine;

public class Shrine : MonoBehaviour
{
	[SerializeField]
	private RendererMaterial
		baseGlow;

	/// <summary>
	/// Read only at Start and checked in OnTriggerEnter; UnlockRespawnPoint does not set it.
	/// </summary>
	private bool alreadyUnlocked = false;

	[SerializeField]
	private string
		respawnIdentifier = string.Empty;

	[SerializeField]
	private float
		glowStrength = 2.5f;

	[SerializeField]
	private float
		glowFadeTime = 1f;

	private void Start ()
	{
		alreadyUnlocked = Singleton<Teleporter>.Instance.RespawnPointIsUnlocked (respawnIdentifier);
		if (alreadyUnlocked) {
			FadeEmission (0f, glowStrength);
		}
	}

	/// <summary>
	/// The glow fades in only after the teleporter confirms the unlock. A failure is logged and the
	/// material stays unchanged.
	/// </summary>
	private void UnlockRespawnPoint ()
	{
		if (!Singleton<Teleporter>.Instance.UnlockRespawnPoint (respawnIdentifier)) {
			WelviDex.Logger.Logger.Log ("Failed to unlock respawnpoint: " + respawnIdentifier);
			return;
		}
		FadeEmission (0f, glowStrength);
	}

	private void FadeEmission (float from, float to)
	{
		var mat = baseGlow.GetMaterial ();
		// The fade is skipped when the renderer provides no material.
		if (mat != null) {
			StartCoroutine (mat.FadeMaterialEmission (from, to, glowFadeTime));
		}
	}

	private void OnTriggerEnter (Collider other)
	{
		if (alreadyUnlocked) {
			return;
		}

		var player = other.GetComponent<Player> ();
		if (player != null) {
			UnlockRespawnPoint ();
		}
	}
}
