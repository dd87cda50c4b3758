/*
 * Holds a Resources path and loads its sprite on first access; a failed load is retried on the
 * next access.
 */
using UnityEngine;

public class SpriteResource
{
    private Sprite sprite;

    public SpriteResource(string path)
    {
        this.Path = path;
    }
	
	public string Path { get; set; }

    public Sprite Sprite
    {
        get
        {
            if (sprite == null)
            {
                sprite = Resources.Load<Sprite>(Path);
            }
            return sprite;
        }
    }
}
