/*
 * Controller sprite set that registers no entries, so every Get returns the fallback sprite.
 */
using InControl;

public class DefaultSpriteSet : DeviceResourceSet
{
	public DefaultSpriteSet()
	{
	}
}
