/*
 * Maps keyboard keys to sprite resources. Subclasses register each key once, since Add throws on a
 * duplicate, and Get returns Default for unknown keys.
 */
using InControl;
using System.Collections.Generic;

public abstract class KeyResourceSet : ResourceSet
{
	private Dictionary<Key, SpriteResource> set;
	
	protected KeyResourceSet()
	{
		this.set = new Dictionary<Key, SpriteResource>();
	}
	
	protected void Add(Key key, SpriteResource resource)
	{
		this.set.Add(key, resource);
	}
	
	public SpriteResource Get(Key key)
	{
		if (!this.set.ContainsKey(key))
		{
			return this.Default;
		}
		return this.set[key];
	}
}
