/*
 * Tints and aims a light from a color texture laid over the world. Each frame the camera's X/Z
 * position picks a texture pixel: its RGB becomes the light color, and its alpha plus the height
 * offset blends the rotation between the dawn and dusk angles.
 */
using System;
using UnityEngine;

public class TextureMappedSun : MonoBehaviour {
    [Header("World Properties")]
    public float worldSize = 9020f;
    [Header("Texture Maps")]
    public Texture2D sunTex;
    

    [Header("Sun Rotation")]
    [Range(-360f, 360f)]
    public float dawn;
    [Range(-360f, 360f)]
    public float dusk = 180f;
    [Range(0f, 360f)]
    public float Y;
    [Range(0f, 360f)]
    public float Z;
    [Range(0f, 1f)]
    public float height;

    

    private Transform sunTransform;
    private Light sun;
    

    private float sunHeight;
    private Color sunColor;

    void Start () {
        sun = gameObject.GetComponent<Light>();
        sunTransform = gameObject.transform;
    }

    void Update () {
        sunColor = WorldUtility.GetPixelWorld(sunTex, Singleton<CameraController>.Instance.gameObject.transform.position, worldSize);
        sun.color = sunColor;
        sunHeight = sunColor.a;

        // Quaternion.Lerp clamps its factor to 0..1, so with height 0.3 any alpha of 0.7 or more
        // gives the dusk rotation.
        sunTransform.rotation = Quaternion.Lerp(Quaternion.Euler(dawn, Y, Z), Quaternion.Euler(dusk, Y, Z), sunHeight + height);
    }
}

public static class WorldUtility {
    /// <summary>
    /// Maps world X/Z into UV space by shifting by half the world size and dividing by it. With
    /// worldSize 9020, x = 0 gives u = 0.5 and x = -4510 gives u = 0.
    /// </summary>
    public static Color GetPixelWorld(Texture2D tex, Vector3 pos, float worldSize) {
        if (tex == null) {
            // Opaque red is returned when no texture is assigned.
            return new Color(1.0f, 0.0f, 0.0f);
        }

        Vector2 pUV = new Vector2(pos.x, pos.z);
        pUV.x += worldSize / 2f;
        pUV.y += worldSize / 2f;
        pUV.x /= worldSize;
        pUV.y /= worldSize;

        return tex.GetPixelBilinear(pUV.x, pUV.y);
    }
}
