/*
 * On Awake, resets world rotation to identity and pushes the tile-sheet and emission settings into
 * the renderer through a MaterialPropertyBlock. ExecuteInEditMode makes this run in the editor
 * too. Edited fields apply only when UpdatePropertyBlock runs again, which here happens only from
 * Awake.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Renderer))]
public class Ghostface : MonoBehaviour
{
	/// <summary>
	/// Created on first use and then reused, so each call fills the same block.
	/// </summary>
	public MaterialPropertyBlock PropertyBlock
	{
		get
		{
			if (this.propertyBlock == null)
			{
				this.propertyBlock = new MaterialPropertyBlock();
			}
			return this.propertyBlock;
		}
	}

	public Renderer Renderer
	{
		get
		{
			if (this.renderer == null)
			{
				this.renderer = base.GetComponent<Renderer>();
			}
			return this.renderer;
		}
	}

	private void Awake()
	{
		base.transform.rotation = Quaternion.identity;
		this.UpdatePropertyBlock();
	}

	private void UpdatePropertyBlock()
	{
		// Reading the current block first keeps any other properties already set on this renderer;
		// only the five named values are overwritten.
		this.Renderer.GetPropertyBlock(this.PropertyBlock);
		this.PropertyBlock.SetFloat("_HorizontalTileCount", (float)this.horizontalTileCount);
		this.PropertyBlock.SetFloat("_VerticalTileCount", (float)this.verticalTileCount);
		this.PropertyBlock.SetFloat("_Tile", (float)this.tile);
		this.PropertyBlock.SetFloat("_EmissionIntensity", this.emissionIntensity);
		// The bool is stored as 0 or 1 because the block holds it as a float, in the same way as
		// the integer tile counts above.
		this.PropertyBlock.SetFloat("_DepthFlip", (!this.depthFlip) ? 0f : 1f);
		this.Renderer.SetPropertyBlock(this.PropertyBlock);
	}

	[SerializeField]
	private int tile;

	[SerializeField]
	private bool depthFlip;

	private UnityEngine.Renderer renderer;

	private MaterialPropertyBlock propertyBlock;

	[SerializeField]
	private float emissionIntensity = 1f;

	[SerializeField]
	private int verticalTileCount = 1;

	[SerializeField]
	private int horizontalTileCount = 1;
}
