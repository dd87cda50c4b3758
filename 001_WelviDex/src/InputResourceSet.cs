/*
 * Groups a base sprite with named variations. The first resource added becomes the base, and later
 * ones are stored under their path.
 */
using System.Collections.Generic;

public class InputResourceSet
{
	private string basePath = string.Empty;

	private SpriteResource baseResource;

	private Dictionary<string, SpriteResource> variations;
	
	public InputResourceSet()
	{
		this.variations = new Dictionary<string, SpriteResource>();
	}
	
	public InputResourceSet(params SpriteResource[] resources) : this()
	{
		for (int i = 0; i < resources.Length; i++)
		{
			this.Add(resources[i]);
		}
	}
	
	public string BasePath
	{
		get
		{
			return this.basePath;
		}
		private set
		{
			this.basePath = value;
		}
	}
	
	public SpriteResource BaseResource
	{
		get
		{
			return this.baseResource;
		}
	}
	
	/// <summary>
	/// Duplicate paths are ignored. Example: adding "A/btn" then "A/btn_active" makes the first the
	/// base and stores the second under its full path, so GetVariation("_active") finds it.
	/// </summary>
	public void Add(SpriteResource resource)
	{
		if (this.variations.ContainsKey(resource.Path))
		{
			return;
		}
		if (this.variations.Count == 0 && this.BaseResource == null)
		{
			this.basePath = resource.Path;
			this.baseResource = resource;
		}
		else
		{
			this.variations.Add(resource.Path, resource);
		}
	}
	
	/// <summary>
	/// Stored under the affix exactly as given, not prefixed with BasePath.
	/// </summary>
	public void AddVaration(SpriteResource resource, string affix)
	{
		if (this.variations.ContainsKey(affix))
		{
			return;
		}
		this.variations.Add(affix, resource);
	}
	
	public bool GetVariation(string affix, out SpriteResource resource)
	{
		return this.variations.TryGetValue(this.BasePath + affix, out resource);
	}
}
