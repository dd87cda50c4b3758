/*
 * Base of all sprite sets; Default is the fallback sprite, built anew on each access.
 */
using InControl;

public abstract class ResourceSet
{
	protected virtual SpriteResource Default
	{
		get
		{
            return new SpriteResource("Keyboard_White_Question");
        }
	}
}
