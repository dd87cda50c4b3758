/*
 * Builds a size-cubed 3D colour-ramp texture whose red, green and blue follow the x, y and z
 * indices, and assigns it to the material's _Volume property at start.
 */
using UnityEngine;

public class Create3DTex : MonoBehaviour {
    public Texture2D original_start_texture;
    public Texture3D tex3D;
	public Material MAT;
	public int size = 16;

    void Start() {
		tex3D = new Texture3D(size, size, size, TextureFormat.ARGB32, true);
        Color[] colors = new Color[size * size * size];
		float oneoverSize = 1.0f / (float)(size - 1);

        int pixelCounter = 0;
        Color RGB = Color.white;

		
		for (int z = 0; z < size; z++) {
			for (int y = 0; y < size; y++) {
				for (int x = 0; x < size; x++) {
					// Index 0 maps to 1 and any other index i maps to i/(size-1); with size 16,
					// x=0 gives 1, x=1 gives 0.067 and x=15 gives 1. Writes run x fastest, then y,
					// then z.
					RGB.r = x != 0 ? x * oneoverSize : 1f - x * oneoverSize;
					RGB.g = y != 0 ? y * oneoverSize : 1f - y * oneoverSize;
					RGB.b = z != 0 ? z * oneoverSize : 1f - z * oneoverSize;
                    colors[pixelCounter] = RGB;
                    pixelCounter++;
                }
            }
        }

        tex3D.SetPixels(colors);
        tex3D.Apply();
		MAT.SetTexture ("_Volume", tex3D);
    }
}
