/*
 * Drives one projector in a light puzzle. Each index-slider step moves through the cookie textures
 * and wraps at both ends. A chained coroutine then fades the light and beam out, plays a rotation
 * trigger, swaps the cookie, changes the plate glow and fades back in, and the ready flag blocks
 * input until the chain ends. The objective is complete while index equals correctIndex, and the
 * events fire only when that state changes.
 */
using System;
using UnityEngine;


	/// <summary>
	/// Light puzzle for the light/sunpod puzzle in the Temple of Shadows.
	/// </summary>
	public class ProjectorPillar : MonoBehaviour, IPuzzleObjective
	{
		[SerializeField] private AnimatorTrigger rotateLeft;
		[SerializeField] private AnimatorTrigger rotateRight;
		[SerializeField] private Light light;
		[SerializeField] private Texture2D[] lightCookies;
		[SerializeField] private RendererMaterial lightbeamMaterial;
		[SerializeField] private int correctIndex;
		[SerializeField] private RendererMaterial plateGlowMaterial;
		[SerializeField, ColorUsage(false, true)] private Color plateGlowColor;

		/// <summary>
		/// The intensity captured in Awake; fades scale it by a 0 to 1 percentage instead of fading
		/// to a fixed value.
		/// </summary>
		private float lIntensity;

		private int index;
		private bool ready;
		private bool isCompleted;
		
		public void Awake()
		{
			this.isCompleted = false;
			this.ready = true;
			this.lIntensity = this.light.intensity;
		}

		public void Input(IndexSliderEventArgs args)
		{
			// Input that arrives while a switch chain is running is dropped, not queued.
			if (!ready) return;

			int next = this.index + args.Value;

			// Wraps around. With 4 cookies, index 0 plus -1 gives -1 and becomes 3; index 3 plus
			// +1 gives 4 and becomes 0.
			if (next < 0) next = lightCookies.Length - 1;
			else if (next >= lightCookies.Length) next = 0;

			this.Switch(next, args.Value);
		}

		private void SwitchCookie(Texture2D cookie)
		{
			if (cookie != null)
				this.light.cookie = cookie;
		}

		private void Switch(int newIndex, int direction)
		{
			Material lightbeamMat = this.lightbeamMaterial.GetMaterial();

			if(this.light == null || lightbeamMat == null) {
				return;
			}

			// The index is set before the coroutine starts, so IsCompleted and the events reflect
			// the new value at once. The visible cookie swap follows the 0.25 second fade plus the
			// 1 second wait, about 1.25 seconds later.
			this.index = newIndex;

			// 1. Fade out the light
			// 2. Change the cookie texture during the fadeout.
			// 3. Fadein 

			System.Action rotateAction;

			// Any step of zero or more uses the right rotation; only a negative step rotates left.
			if (direction < 0)
			{
				rotateAction = () => this.rotateLeft.SetTrigger();
				DarkTonic.MasterAudio.MasterAudio.PlaySound3DFollowTransformAndForget("sfx_WAV_westTemple_lightPuzzle", gameObject.transform);
			}
			else
			{
				rotateAction = () => this.rotateRight.SetTrigger();
				DarkTonic.MasterAudio.MasterAudio.PlaySound3DFollowTransformAndForget("sfx_WAV_westTemple_lightPuzzle", gameObject.transform);
			}

            // Only edges are reported. Moving onto correctIndex sets justCompleted, moving off it
            // sets justUncompleted, and moving between two wrong indices sets neither.
            bool prevCompleted = isCompleted;
            isCompleted = this.index == correctIndex;
            bool justCompleted = !prevCompleted && isCompleted;
            bool justUncompleted = prevCompleted && !isCompleted;

			StartCoroutine
			(
				this.Chain
				(
					Extensions.Action(() => this.ready = false),
					Extensions.LerpOverTime(1f, 0f, 0.25f, (p) => this.SetLightAndMaterialValues(this.light, lightbeamMat, "_Color", p)),
					Extensions.Action(rotateAction),
					Extensions.Wait(1f),
					Extensions.Action(() => this.SwitchCookie(lightCookies[index])),
					Extensions.Action(() => {
						if (justCompleted) {
							Material plateGlowMat = this.plateGlowMaterial.GetMaterial();
							if(plateGlowMat != null) {
								StartCoroutine(plateGlowMat.FadeMaterialEmission(this.plateGlowColor, 1f));
							}
						}
						else if (justUncompleted) {
							Material plateGlowMat = this.plateGlowMaterial.GetMaterial();
							if(plateGlowMat != null) {
								StartCoroutine(plateGlowMat.FadeMaterialEmission(Color.black, 1f));
							}
						}
					}),
					Extensions.LerpOverTime(0f, 1f, 0.25f, (p) => this.SetLightAndMaterialValues(this.light, lightbeamMat, "_Color", p)),
					Extensions.Action(() => this.ready = true)
				)
			);

            // These events are raised synchronously, before the visual chain has played.
            if(justCompleted) {
                RaiseOnCompleted(this);
            }
            if(justUncompleted) {
                RaiseOnUncompleted(this);
            }
		}

		private void SetLightAndMaterialValues(Light light, Material material, string property, float percentage)
		{
			// At percentage 0.5 with a captured intensity of 4, the light is set to 2 and the beam
			// colour's alpha to 0.5.
			light.intensity = percentage * lIntensity;
			Color col = material.GetColor(property);
			col.a = percentage;
			material.SetColor(property, col);
		}

		public bool IsCompleted()
		{
			return this.index == this.correctIndex;
		}

		/// <summary>
		/// interface to work with uncompletion and completion of the objective
		/// </summary>
		public event Action<IPuzzleObjective> OnCompleted;

		public event Action<IPuzzleObjective> OnUncompleted;

		/// <summary>
		/// we continue the event chain or start it at this point
		/// </summary>
		/// <param name="obj"></param>
		protected virtual void RaiseOnUncompleted(IPuzzleObjective obj)
		{
			var handler = OnUncompleted;
			if (handler != null) handler(obj);
		}

		/// <summary>
		/// we continue the event chain or start it at this point
		/// </summary>
		/// <param name="obj"></param>
		protected virtual void RaiseOnCompleted(IPuzzleObjective obj)
		{
			var handler = OnCompleted;
			if (handler != null) handler(obj);
		}

	}
