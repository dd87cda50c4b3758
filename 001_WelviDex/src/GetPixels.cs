/*
 * Fills a size-cubed 3D texture from a 2D source texture laid out as side-by-side slices, and
 * assigns it to the material's _Volume property at start.
 */
using UnityEngine;

public class GetPixels : MonoBehaviour {
    public Texture2D sourceTex;
    public Rect sourceRect;
    public Texture3D tex;
	public Material MAT;
    public int size = 16;

    void Start() {
        tex = new Texture3D(size, size, size, TextureFormat.ARGB32, true);
        Color[] colors = new Color[size * size * size];

        int pixelCounter = 0;
        int startY = Mathf.FloorToInt(sourceRect.y);
        int width = Mathf.FloorToInt(sourceRect.width);
        int height = Mathf.FloorToInt(sourceRect.height);

        for (int i = 0; i < size; i++) {
            // Slice i is read starting at x = i*size. Width times height must not exceed
            // size*size, or the colors array overflows; for example, size 16 needs a 16x16 rect.
            Color[] px = sourceTex.GetPixels(i * size, startY, width, height);
            foreach (Color c in px) {
                colors[pixelCounter] = c;
                pixelCounter++;
            }
        }
        Debug.Log(pixelCounter);
        tex.SetPixels(colors);
        tex.Apply();
        MAT.SetTexture("_Volume", tex);
    }
}
