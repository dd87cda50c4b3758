using UnityEngine;
using Quests;


	/// <summary>
	/// Glow stone present in the rift temple. Lights up once resolved.
	/// </summary>
	public class RiftStone : MonoBehaviour
	{
		[SerializeField] private RendererMaterial glowMaterial;
		[SerializeField] private QuestReference questReference; // rift stones have their own separate quests per stone
		[SerializeField, ColorUsage(false, true)] private Color glowColor = Color.white;
		[SerializeField] private float glowFadeTime = 1f;

		/// <summary>
		/// A resolved quest on load lights the stone at once, skipping the fade that Activate
		/// plays.
		/// </summary>
		private void Awake()
		{
			if (QuestManager.Resolve(this.questReference))
			{
				this.InstantGlow();
			}
		}

		private void InstantGlow()
		{
			var instanceMat = this.glowMaterial.GetMaterial();

			if (instanceMat != null)
			{
				instanceMat.SetEmission(this.glowColor);
			}
		}

		/// <summary>
		/// Fades from whatever emission the material currently has, so calling it on an already lit
		/// stone changes nothing visible.
		/// </summary>
		public void Activate()
		{
			var instanceMat = this.glowMaterial.GetMaterial();

			if (instanceMat != null)
			{
				var initialColor = instanceMat.GetEmissionColor();
				StartCoroutine(instanceMat.FadeMaterialEmission(initialColor, this.glowColor, this.glowFadeTime));
			}
		}
	}
