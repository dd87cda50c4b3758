/*
 * Maps controller control types to sprite resources. Subclasses fill the map in their
 * constructors, and Get returns Default for any type that was never registered.
 */
using InControl;
using System.Collections.Generic;

public abstract class DeviceResourceSet : ResourceSet
{
	private Dictionary<InputControlType, SpriteResource> set;
	
	protected DeviceResourceSet()
	{
		this.set = new Dictionary<InputControlType, SpriteResource>();
	}
	
	protected void Add(InputControlType type, SpriteResource resource)
	{
		this.set.Add(type, resource);
	}
	
	public SpriteResource Get(InputControlType type)
	{
		if (!set.ContainsKey(type))
		{
			return Default;
		}
		return set[type];
	}
}
