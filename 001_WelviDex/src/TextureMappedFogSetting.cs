/*
 * Holds one fog, sky and ambient-light configuration as a ScriptableObject asset created from the
 * Assets menu. TextureMappedFog reads it through read-only properties as its override or default
 * setting. Most values go to global shader properties each rendered frame, and the ambient fields
 * set RenderSettings. FogFallof is the only property with a setter.
 */
using UnityEngine;
using UnityEngine.Rendering;

[System.Serializable]
[CreateAssetMenu]
public class TextureMappedFogSetting : ScriptableObject {
    /// <summary>
    /// Bound as the global _SunTex only when assigned.
    /// </summary>
    [SerializeField]
    private Texture sunTex;

    [Header("Night Sky")]
    [SerializeField]
    private Cubemap nightSky;

    [SerializeField]
    private float nightSkyIntensity;

    [Header("Solid Fog Parameters")]
    [Tooltip("Using this will also disable, 'Use Sky As Ambient Color'. ")]
    [SerializeField]
    private bool useSolidFogColor;

    [Header("Ambient Light")]
    [SerializeField]
    private TextureMappedFog.AmbientLightMode ambientLightMode;

    [Header("Textured Parameters")]
    [SerializeField]
    private Texture2D fogColorRayleigh;

    [SerializeField]
    private Texture2D fogColorMie;

    [SerializeField]
    private Texture2D extras;

    [SerializeField]
    private float fogStart;

    [SerializeField]
    private float lowSampleDist;

    [SerializeField]
    private bool allowFogDistanceChange;

    [Header("Sun Parameters")]
    [SerializeField]
    private float sunSize = 1;

    [SerializeField]
    private float foggySunGlowIntensity = 1.4f;

    [SerializeField]
    private float clearSunGlowIntensity = 1f;

    [SerializeField]
    private float foggySunIntensity = 0.1f;

    [SerializeField]
    private float clearSunIntensity = 0.8f;

    [SerializeField]
    [Range(0f, 1f)]
    private float sunAttenuation = 1f;

    [Header("Ambient Color")]
    [Tooltip("This feature do not support 'use Solid Fog Color'.")]
    [SerializeField]
    private float skySaturation = 1f;

    [SerializeField]
    private float equatorSaturation = 1f;

    [SerializeField]
    private float groundSaturation = 1f;

    [SerializeField]
    private float equatorIntensity = 1f;

    [SerializeField]
    private float skyIntensity = 1f;

    [SerializeField]
    private float groundIntensity = 1f;

    [Header("Sky Parameters")]
    [SerializeField]
    [Range(0, 1)]
    private float skyContribution = 1f;

    [SerializeField]
    private Color rayLeighTint = Color.white;

    [SerializeField]
    private Color mieTint = Color.white;

    [SerializeField]
    private float mieScaleHeight = 2046;

    [SerializeField]
    private float miePhaseAnisotropyMax = 1;

    [SerializeField]
    private float miePhaseAnisotropyMin = 0.5f;

    [SerializeField]
    private float horizonHeight = 475;

    [SerializeField]
    private float rayLeighIntensity = 1;

    [SerializeField]
    private float mieIntensity = 1;

    [SerializeField]
    private float dayOrNight = 1f;

    [SerializeField]
    private Color solidFogColor = Color.white;

    [SerializeField]
    private Color solidRayleigh = new Color(0.4f, 0.5f, 0.9f, 1.0f);

    [SerializeField]
    private Color solidMie = new Color(0.9f, 0.6f, 0.3f, 1.0f);

    [SerializeField]
    private float solidSkyStart = 0.125f;

    [SerializeField]
    private float solidSkyFallof = 1.5f;

    [SerializeField]
    private float solidSkyOpacity = 1.0f;

    [SerializeField]
    private Color flatColor = Color.white;

    [SerializeField]
    private TriColor trilightColors = new TriColor(Color.white, Color.white, Color.white);

    [Header("Fog Parameters")]
    [SerializeField]
    [Range(0f, 1f)]
    private float fogOpacity = 1;

    [SerializeField]
    private float fogFallof = 0.21f;

    [SerializeField]
    private float fogIntensity = 1f;

    [SerializeField]
    private float highSampleDist = 552f;

    [SerializeField]
    private float atmosphereThickness = 1f;

    public float SunSize {
        get { return sunSize; }
    }

    public Texture SunTex {
        get { return sunTex; }
    }

    public float SkySaturation {
        get { return skySaturation; }
    }

    public float EquatorSaturation {
        get { return equatorSaturation; }
    }

    public float GroundSaturation {
        get { return groundSaturation; }
    }

    public float EquatorIntensity {
        get { return equatorIntensity; }
    }

    public float SkyContribution {
        get { return skyContribution; }
    }

    public float SkyIntensity {
        get { return skyIntensity; }
    }

    public float GroundIntensity {
        get { return groundIntensity; }
    }

    public Color RayLeighTint {
        get { return rayLeighTint; }
    }

    public Color MieTint {
        get { return mieTint; }
    }

    public float MieScaleHeight {
        get { return mieScaleHeight; }
    }

    public float MiePhaseAnisotropyMax {
        get { return miePhaseAnisotropyMax; }
    }

    public float MiePhaseAnisotropyMin {
        get { return miePhaseAnisotropyMin; }
    }

    public float HorizonHeight {
        get { return horizonHeight; }
    }

    public float RayLeighIntensity {
        get { return rayLeighIntensity; }
    }

    public float SunAttenuation {
        get { return sunAttenuation; }
    }

    public float FoggySunIntensity {
        get { return foggySunIntensity; }
    }

    public float ClearSunIntensity {
        get { return clearSunIntensity; }
    }

    public float FoggySunGlowIntensity {
        get { return foggySunGlowIntensity; }
    }

    public float ClearSunGlowIntensity {
        get { return clearSunGlowIntensity; }
    }

    public float MieIntensity {
        get { return mieIntensity; }
    }

    public Color SolidRayleigh {
        get { return solidRayleigh; }
    }

    public Color SolidMie {
        get { return solidMie; }
    }

    public float SolidSkyStart {
        get { return solidSkyStart; }
    }

    public float SolidSkyFallof {
        get { return solidSkyFallof; }
    }

    public float SolidSkyOpacity {
        get { return solidSkyOpacity; }
    }
    public float DayOrNight {
        get { return dayOrNight; }
    }
    public bool UseSolidFogColor {
        get { return useSolidFogColor; }
    }

    public float NightSkyIntensity {
        get { return nightSkyIntensity; }
    }

    public Cubemap NightSky {
        get { return nightSky; }
    }

    public Color SolidFogColor {
        get { return solidFogColor; }
    }

    public Texture2D Extras {
        get { return extras; }
    }

    public Texture2D FogColorRayleigh {
        get { return fogColorRayleigh; }
    }

    public Texture2D FogColorMie {
        get { return fogColorMie; }
    }

    public float FogOpacity {
        get { return fogOpacity; }
    }

    public float FogStart {
        get { return fogStart; }
    }

    public float FogFallof {
        get { return fogFallof; }
        // A new value reaches the shader as _FogFallof on the next rendered frame while this
        // setting is current.
        set { fogFallof = value; }
    }

    public float FogIntensity {
        get { return fogIntensity; }
    }

    public float HighSampleDist {
        get { return highSampleDist; }
    }

    public float LowSampleDist {
        get { return lowSampleDist; }
    }

    public float AtmosphereThickness {
        get { return atmosphereThickness; }
    }

    public TextureMappedFog.AmbientLightMode AmbientLightMode {
        get { return ambientLightMode; }
    }

    public TriColor TrilightColors {
        get { return trilightColors; }
    }

    public Color FlatColor {
        get { return flatColor; }
    }

    public bool AllowFogDistanceChange {
        get { return allowFogDistanceChange; }
    }
}
