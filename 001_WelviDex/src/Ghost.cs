/*
 * Shows or hides a ghost by swapping the body and bone materials on its renderer as the player's
 * lantern comes near, and turns the renderer off while the player is out of range. Each Update
 * refreshes the range from the lantern's main light. It then switches to the Showing materials
 * when the lantern is lit and in range, and back to Hidden when it is unlit and out of range.
 * Finally it toggles rendering by the player's distance. Start caches the player and lantern and
 * sets the ghost hidden but rendered; without either of them, Update does nothing.
 */
using System;
using UnityEngine;

public class Ghost : MonoBehaviour
{
	private void Awake()
	{
		this.cachedTransform = base.transform;
	}

	private void Start()
	{
		this.player = Player.Instance;
		if (this.player != null)
		{
			this.playerLantern = this.player.LanternWrapper.Lantern;
		}
		this.SetMaterials(false);
		this.SetRenderer(true);
	}

	private void Update()
	{
		if (this.playerLantern == null || this.player == null)
		{
			return;
		}
		// The range follows the lantern light's current range every frame, so the show, hide and
		// render checks all use the same radius.
		this.SetRange();
		// The conditions differ on purpose. Showing needs a lit lantern in range, and hiding needs
		// an unlit lantern out of range, so an unlit lantern nearby or a lit one far away leaves
		// the current state as it is.
		if (!this.isShowing)
		{
			if (this.ShouldShowGhost())
			{
				this.SetMaterials(true);
			}
		}
		else if (this.ShouldHideGhost())
		{
			this.SetMaterials(false);
		}
		if (this.isRendering)
		{
			if (!this.ShouldRender())
			{
				this.SetRenderer(false);
			}
		}
		else if (this.ShouldRender())
		{
			this.SetRenderer(true);
		}
	}

	/// <summary>
	/// Measures from the player rather than the lantern, and compares squared distances to avoid a
	/// square root.
	/// </summary>
	private bool ShouldRender()
	{
		float sqrMagnitude = (this.cachedTransform.position - this.player.CachedTransform.position).sqrMagnitude;
		return sqrMagnitude <= this.range * this.range;
	}

	private bool ShouldShowGhost()
	{
		if (!this.player.LanternWrapper.IsShowing)
		{
			return false;
		}
		float sqrMagnitude = (this.cachedTransform.position - this.playerLantern.CachedTransform.position).sqrMagnitude;
		return sqrMagnitude <= this.range * this.range;
	}

	private bool ShouldHideGhost()
	{
		if (this.player.LanternWrapper.IsShowing)
		{
			return false;
		}
		float sqrMagnitude = (this.cachedTransform.position - this.playerLantern.CachedTransform.position).sqrMagnitude;
		return sqrMagnitude > this.range * this.range;
	}

	private void SetRenderer(bool enabled)
	{
		this.renderer.enabled = enabled;
		this.isRendering = enabled;
	}

	/// <summary>
	/// The sharedMaterials getter returns an array, so slots are edited in it and the whole array
	/// is assigned back. An Index below 0 skips that slot; any other Index must be within the
	/// renderer's material count.
	/// </summary>
	private void SetMaterials(bool showing)
	{
		Material[] sharedMaterials = this.renderer.sharedMaterials;
		if (showing)
		{
			if (this.bodyMaterials.Index >= 0)
			{
				sharedMaterials[this.bodyMaterials.Index] = this.bodyMaterials.Showing;
			}
			if (this.boneMaterials.Index >= 0)
			{
				sharedMaterials[this.boneMaterials.Index] = this.boneMaterials.Showing;
			}
			this.isShowing = true;
		}
		else
		{
			if (this.bodyMaterials.Index >= 0)
			{
				sharedMaterials[this.bodyMaterials.Index] = this.bodyMaterials.Hidden;
			}
			if (this.boneMaterials.Index >= 0)
			{
				sharedMaterials[this.boneMaterials.Index] = this.boneMaterials.Hidden;
			}
			this.isShowing = false;
		}
		this.renderer.sharedMaterials = sharedMaterials;
	}

	/// <summary>
	/// Falls back to defaultRange only when there is no lantern.
	/// </summary>
	private void SetRange()
	{
		if (this.playerLantern != null)
		{
			this.range = this.playerLantern.MainLight.range;
		}
		else
		{
			this.range = this.defaultRange;
		}
	}

	[SerializeField]
	private UnityEngine.Renderer renderer;

	[SerializeField]
	private Ghost.MaterialSet bodyMaterials;

	[SerializeField]
	private Ghost.MaterialSet boneMaterials;

	[SerializeField]
	private float defaultRange = 10f;

	private Player player;

	private Lantern playerLantern;

	private float range;

	private bool isShowing;

	/// <summary>
	/// Starts true to match the SetRenderer(true) call in Start.
	/// </summary>
	private bool isRendering = true;

	private Transform cachedTransform;

	/// <summary>
	/// Pairs a shown and a hidden material for one material slot, given by index; a negative index
	/// turns the pair off.
	/// </summary>
	[Serializable]
	public struct MaterialSet
	{
		public Material Showing
		{
			get
			{
				return this.showing;
			}
		}

		public Material Hidden
		{
			get
			{
				return this.hidden;
			}
		}

		public int Index
		{
			get
			{
				return this.index;
			}
		}

		[SerializeField]
		private Material showing;

		[SerializeField]
		private Material hidden;

		[SerializeField]
		private int index;
	}
}
