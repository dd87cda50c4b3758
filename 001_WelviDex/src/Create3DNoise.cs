/*
 * Builds a size-cubed grayscale 3D noise texture and publishes it to shaders as the global texture
 * "_3DTex". OnEnable runs Generate in the editor as well as in play mode. Generate evaluates fbm
 * at every integer voxel coordinate and writes the result into the red, green and blue channels,
 * then uploads the texture. fbm averages three noise samples taken at offsets 0, 0.5 and 1.0 on
 * all axes, and noise smoothly blends eight pseudo-random corner values produced by hash.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Create3DNoise : MonoBehaviour
{
    public Texture3D tex;
    public int size = 64;

    void OnEnable()
    {
        Generate();
    }

    float fbm(float x, float y, float z)
    {
        float v = 0.0f;
        const int octaves = 3;

        var position = new Vector3(x, y, z);

        for (int i = 0; i < octaves; i++)
        {
            v += noise(Vector3Add(position, i * 0.5f));
        }

        return v / octaves;
    }

    Vector3 Vector3Add(Vector3 Vector, float Float)
    {
        return new Vector3(Vector.x + Float, Vector.y + Float, Vector.z + Float);
    }
    public void Generate()
    {

        tex = new Texture3D(size, size, size, TextureFormat.RGB24, true);

        var cols = new Color[size * size * size];
        int i = 0;

        var col = Color.black;
        for (int z = 0; z < size; ++z)
        {
            for (int y = 0; y < size; ++y)
            {
                // The index i grows fastest along x, then y, then z, so i equals z*size*size +
                // y*size + x; with size 64, voxel (1,2,3) lands at 12417.
                for (int x = 0; x < size; ++x, i++)
                {
                    col.r = fbm(x, y, z);
                    col.g = col.r;
                    col.b = col.r;
                    cols[i] = col;
                }
            }
        }


        tex.SetPixels(cols);
        tex.Apply();
        Shader.SetGlobalTexture("_3DTex", tex);
    }



    float hash(float n)
    {
        float x = Mathf.Sin(n) * 43758.5453f;
        // Keeps only the fractional part of the scaled sine, so the result lies in [0,1).
        return x - Mathf.Floor(x);
    }

    float noise(Vector3 x)
    {
        var p = new Vector3(Mathf.Floor(x.x), Mathf.Floor(x.y), Mathf.Floor(x.z));
        var f = new Vector3(x.x - Mathf.Floor(x.x), x.y - Mathf.Floor(x.y), x.z - Mathf.Floor(x.z));
        // The smoothstep curve 3f²−2f³ flattens the blend weight at both ends of each cell, so the
        // noise has no visible creases at cell borders.
        f.x = f.x * f.x * (3f - 2f * f.x);
        f.y = f.y * f.y * (3f - 2f * f.y);
        f.z = f.z * f.z * (3f - 2f * f.z);
        // Adjacent cells differ by 1 in n along x, 57 along y and 113 along z, which is why the
        // eight corners are hashed at n, n+1, n+57, n+58, n+113, n+114, n+170 and n+171.
        float n = p.x + p.y * 57f + 113f * p.z;
        float r = Mathf.Lerp(Mathf.Lerp(Mathf.Lerp(hash(n), hash(n + 1f), f.x),
                        Mathf.Lerp(hash(n + 57f), hash(n + 58f), f.x), f.y),
                    Mathf.Lerp(Mathf.Lerp(hash(n + 113f), hash(n + 114f), f.x),
                        Mathf.Lerp(hash(n + 170f), hash(n + 171f), f.x), f.y), f.z);
        return r;
    }
}
