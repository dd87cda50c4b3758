/*
 * Renders a texture-mapped fog and sky post effect on its camera and drives the scene's ambient
 * lighting from the same settings. Values come from the override setting when one is set,
 * otherwise from the default asset. Each frame, Update picks an ambient mode and writes
 * RenderSettings colors. OnRenderImage pushes the setting values and sun vectors as global shader
 * properties, builds the frustum corner rays and draws a full-screen quad with the fog material.
 * The sun follows the Sunlight from GameEnvironment on enable and after level loads, falling back
 * to inspector values when no light is assigned.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class TextureMappedFog : MonoBehaviour
{
    /// <summary>
    /// Chooses which method UpdateAmbientColor runs: colors sampled from the fog textures at the
    /// camera position, one flat color, or the setting's three trilight colors.
    /// </summary>
    public enum AmbientLightMode
    {
        World,
        Flat,
        Trilight
    }

    [HideInInspector]
    public Shader deferredFogShader = null;

    [Header("Assets")]
    [SerializeField]
    private Material fogMaterial;
    [SerializeField]
    private Light directionalLight;
    [SerializeField]
    private TextureMappedFogSetting defaultSetting;
    [SerializeField]
    private TextureMappedFogSetting overrideSetting;

    private Camera mainCamera;
    /// <summary>
    /// Set when SetFarClipDistance writes an allowed distance, so Start does not overwrite it.
    /// </summary>
    private bool farClipDistanceSetFromOutside;

    [Header("World Size")]
    public float _WorldSize = 9010;

    [Header("Special Zone Parameters")]
    [SerializeField]
    private Color bossMieColor = Color.red;
    [SerializeField]
    private Color bossRayleightColor = Color.red;

    [Header("Fallbacks")]
    [SerializeField]
    private Color fallbackSunColor = Color.white;
    [SerializeField]
    private Vector3 fallbackSunUp = Vector3.up;
    [SerializeField]
    private Vector3 fallbackSunRight = Vector3.right;
    [SerializeField]
    private Vector3 fallbackSunForward = Vector3.forward;

    /// <summary>
    /// Lazily caches the Camera on this object; RequireComponent ensures one is present.
    /// </summary>
    private Camera MainCamera {
        get {
            if(mainCamera == null) {
                mainCamera = GetComponent<Camera>();
            }
            return mainCamera;
        }
    }

    TextureMappedFogSetting CurrentSetting {
        // An assigned override replaces the default entirely rather than blending with it.
        get { return overrideSetting ?? defaultSetting; }
    }

    /// <summary>
    /// With no light assigned, these return the inspector fallbacks, so the shader still receives a
    /// sun basis and color.
    /// </summary>
    Vector3 SunUp {
        get { return directionalLight != null ? directionalLight.transform.up : fallbackSunUp; }
    }

    Vector3 SunForward {
        get { return directionalLight != null ? directionalLight.transform.forward : fallbackSunForward; }
    }

    Vector3 SunRight {
        get { return directionalLight != null ? directionalLight.transform.right : fallbackSunRight; }
    }

    Color SunColor {
        get { return directionalLight != null ? directionalLight.color : fallbackSunColor; }
    }

    void OnPreCull()
    {
        // Publishes this camera's camera-to-world matrix as a global shader property before
        // culling.
        Shader.SetGlobalMatrix("_Camera2World", gameObject.GetComponent<Camera>().cameraToWorldMatrix);
    }

    void Awake()
    {
        // Subscribes only in play mode, since ExecuteInEditMode also runs this in the editor;
        // OnDestroy unsubscribes under the same condition.
        if(Application.isPlaying) {
            Singleton<Teleporter>.Instance.OnLevelWasLoadedRaw += OnLevelWasLoadedRaw;
        }
    }

    void Start() {
        if(!farClipDistanceSetFromOutside) {
            Camera mainCamera = Camera.main;
            // Uses the main camera's far plane only when the setting allows distance changes;
            // otherwise, or with no main camera, 1500 is written.
            if(mainCamera != null && CurrentSetting.AllowFogDistanceChange) {
                Shader.SetGlobalFloat("_FarClipDistance", mainCamera.farClipPlane);
            }
            else {
                Shader.SetGlobalFloat("_FarClipDistance", 1500f);
            }
        }
    }

    void OnDestroy() {
        if(Application.isPlaying && Singleton<Teleporter>.Instance != null) {
            Singleton<Teleporter>.Instance.OnLevelWasLoadedRaw -= OnLevelWasLoadedRaw;
        }
    }

    /// <summary>
    /// Re-acquires the scene's sun after a level loads, keeping the previous light when none is
    /// found.
    /// </summary>
    private void OnLevelWasLoadedRaw(Scene scene)
    {
        Sunlight sun = GetSunlight();
        if(sun != null) {
            directionalLight = sun.Light;
        }
    }

    void Update()
    {
        // Skips ambient updates when there is no setting or the camera is disabled.
        if(CurrentSetting == null || !MainCamera.enabled) {
            return;
        }

        UpdateAmbientColor();
    }

    /// <summary>
    /// The override takes effect on the next Update and the next rendered frame; ClearOverride
    /// returns to the default setting.
    /// </summary>
    public void SetOverride(TextureMappedFogSetting setting) {
        overrideSetting = setting;
    }

    public void ClearOverride() {
        overrideSetting = null;
    }

    private void UpdateAmbientColor()
    {
        if(!MainCamera.enabled) {
            return;
        }

        switch(CurrentSetting.AmbientLightMode) {
            case AmbientLightMode.World:
                SetAmbientFromWorld();
                break;
            case AmbientLightMode.Flat:
                SetAmbientFlat();
                break;
            case AmbientLightMode.Trilight:
                SetAmbientTrilight();
                break;
        }
    }

    private void SetAmbientFromWorld()
    {
        // Sampling needs both fog textures; without them the previous ambient values stay in
        // RenderSettings.
        if(CurrentSetting.FogColorMie == null || CurrentSetting.FogColorRayleigh == null) {
            return;
        }

        RenderSettings.ambientMode = AmbientMode.Trilight;

        // The Mie sample becomes the ground color, the Rayleigh sample the sky color, and their
        // per-channel average the equator color.
        Color MieCol = WorldUtility.GetPixelWorld(CurrentSetting.FogColorMie, MainCamera.transform.position, _WorldSize);
        Color RLCol = WorldUtility.GetPixelWorld(CurrentSetting.FogColorRayleigh, MainCamera.transform.position, _WorldSize);
        Color eqCol = new Color((MieCol.r + RLCol.r) / 2f, (MieCol.g + RLCol.g) / 2f, (MieCol.b + RLCol.b) / 2f);

        // HSV is carried in a Color as r = hue, g = saturation and b = value, so scaling g changes
        // saturation and scaling b changes brightness. For example, a sample with saturation 0.8
        // and GroundSaturation 0.5 gives 0.4.
        Color groundHSV = Colors.RGBToHSV(MieCol);
        Color skyHSV = Colors.RGBToHSV(RLCol);
        Color equatorHSV = Colors.RGBToHSV(eqCol);

        groundHSV.g *= CurrentSetting.GroundSaturation;
        skyHSV.g *= CurrentSetting.SkySaturation;
        equatorHSV.g *= CurrentSetting.EquatorSaturation;

        groundHSV.b *= CurrentSetting.GroundIntensity;
        skyHSV.b *= CurrentSetting.SkyIntensity;
        equatorHSV.b *= CurrentSetting.EquatorIntensity;

        RenderSettings.ambientGroundColor = Colors.HSVToRGB(groundHSV.r, groundHSV.g, groundHSV.b);
        RenderSettings.ambientSkyColor = Colors.HSVToRGB(skyHSV.r, skyHSV.g, skyHSV.b);
        RenderSettings.ambientEquatorColor = Colors.HSVToRGB(equatorHSV.r, equatorHSV.g, equatorHSV.b);
    }

    private void SetAmbientFlat()
    {
        RenderSettings.ambientMode = AmbientMode.Flat;
        // Flat mode writes only ambientSkyColor, which Unity uses as the single ambient color in
        // this mode.
        RenderSettings.ambientSkyColor = CurrentSetting.FlatColor;
    }

    private void SetAmbientTrilight()
    {
        RenderSettings.ambientMode = AmbientMode.Trilight;

        // Unlike World mode, only the intensities scale these colors; the saturation settings are
        // not used.
        RenderSettings.ambientSkyColor = CurrentSetting.TrilightColors.Primary * CurrentSetting.SkyIntensity;
        RenderSettings.ambientEquatorColor = CurrentSetting.TrilightColors.Secondary * CurrentSetting.EquatorIntensity;
        RenderSettings.ambientGroundColor = CurrentSetting.TrilightColors.Tertiary * CurrentSetting.GroundIntensity;
    }

    /// <summary>
    /// Called from OnRenderImage on every rendered frame, so edits to the setting or the sun show
    /// on the next frame.
    /// </summary>
    void SetGlobalFogVars() {
        if(CurrentSetting.UseSolidFogColor) {
            Shader.SetGlobalInt("_useSolidFogColor", 1);
            Shader.SetGlobalColor("_solidFogColor", CurrentSetting.SolidFogColor);
        }
        else {
            Shader.SetGlobalInt("_useSolidFogColor", 0);
        }

        // Optional textures are set only when present, so a setting without one leaves the
        // previously set global texture in place.
        if(CurrentSetting.NightSky != null) {
            Shader.SetGlobalTexture("_nightSky", CurrentSetting.NightSky);
        }

        Shader.SetGlobalFloat("_nightSkyIntensity", CurrentSetting.NightSkyIntensity);
        Shader.SetGlobalVector("_SunDirection", SunForward);
        Shader.SetGlobalVector("_SunDirectionRight", SunRight);
        Shader.SetGlobalVector("_SunDirectionUp", SunUp);
        Shader.SetGlobalFloat("_WorldSize", _WorldSize);

        if(CurrentSetting.SunTex != null) {
            Shader.SetGlobalTexture("_SunTex", CurrentSetting.SunTex);
        }

        Shader.SetGlobalFloat("_sunSize", CurrentSetting.SunSize);
        Shader.SetGlobalColor("_sunColor", SunColor);
        Shader.SetGlobalFloat("_sunAttenuation", CurrentSetting.SunAttenuation);
        Shader.SetGlobalFloat("_foggySunGlowIntensity", CurrentSetting.FoggySunGlowIntensity);
        Shader.SetGlobalFloat("_clearSunGlowIntensity", CurrentSetting.ClearSunGlowIntensity);
        Shader.SetGlobalFloat("_foggySunIntensity", CurrentSetting.FoggySunIntensity);
        Shader.SetGlobalFloat("_clearSunIntensity", CurrentSetting.ClearSunIntensity);
        Shader.SetGlobalFloat("_horizonHeight", CurrentSetting.HorizonHeight);
        Shader.SetGlobalFloat("_miePhaseAnisotropyMax", CurrentSetting.MiePhaseAnisotropyMax);
        Shader.SetGlobalFloat("_miePhaseAnisotropyMin", CurrentSetting.MiePhaseAnisotropyMin);
        Shader.SetGlobalFloat("_mieScaleHeight", CurrentSetting.MieScaleHeight);
        Shader.SetGlobalFloat("_rayLeighIntensity", CurrentSetting.RayLeighIntensity);
        Shader.SetGlobalFloat("_mieIntensity", CurrentSetting.MieIntensity);
        Shader.SetGlobalColor("_mieColor", CurrentSetting.MieTint);
        Shader.SetGlobalColor("_SkyColor", CurrentSetting.RayLeighTint);
        Shader.SetGlobalColor("_solidRayleigh", CurrentSetting.SolidRayleigh);
        Shader.SetGlobalColor("_solidMie", CurrentSetting.SolidMie);
        Shader.SetGlobalFloat("_dayOrNight", CurrentSetting.DayOrNight);
        Shader.SetGlobalFloat("_solidSkyFallof", CurrentSetting.SolidSkyFallof);
        Shader.SetGlobalFloat("_solidSkyStart", CurrentSetting.SolidSkyStart);
        Shader.SetGlobalFloat("_solidSkyOpacity", CurrentSetting.SolidSkyOpacity);
        Shader.SetGlobalFloat("_FogOpacity", CurrentSetting.FogOpacity);
        Shader.SetGlobalFloat("_FogStart", CurrentSetting.FogStart);
        Shader.SetGlobalFloat("_skyContribution", CurrentSetting.SkyContribution);

        if(CurrentSetting.FogColorRayleigh != null) {
            Shader.SetGlobalTexture("_FogColorRayleigh", CurrentSetting.FogColorRayleigh);
        }
        if(CurrentSetting.FogColorMie != null) {
            Shader.SetGlobalTexture("_FogColorMie", CurrentSetting.FogColorMie);
        }

        Shader.SetGlobalFloat("_FogFallof", CurrentSetting.FogFallof);
        Shader.SetGlobalFloat("_FogIntensity", CurrentSetting.FogIntensity);
        Shader.SetGlobalFloat("_HighSampleDist", CurrentSetting.HighSampleDist);
        Shader.SetGlobalFloat("_LowSampleDist", CurrentSetting.LowSampleDist);
        Shader.SetGlobalFloat("_atmosphereThickness", CurrentSetting.AtmosphereThickness);

        if(CurrentSetting.Extras != null) {
            Shader.SetGlobalTexture("_extras", CurrentSetting.Extras);
        }

        // These two colors come from this component's inspector, not from the setting asset.
        Shader.SetGlobalColor("_BossMojjenMieColor", bossMieColor);
        Shader.SetGlobalColor("_BossMojjenSkyColor", bossRayleightColor);
    }

    void OnEnable()
    {
        MainCamera.depthTextureMode = DepthTextureMode.Depth;
        Sunlight sun = GetSunlight();
        if(sun != null) {
            directionalLight = sun.Light;
        }
    }

    private Sunlight GetSunlight() {
        return GameEnvironment.CurrentSunlight;
    }

    [ImageEffectOpaque]
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {

        // Falls back to a plain copy so the image still reaches the destination when the effect is
        // inactive or has no setting.
        if(!gameObject.activeInHierarchy || !enabled || !MainCamera.enabled || CurrentSetting == null) {
            Graphics.Blit(source, destination);
            return;
        }

        Transform camtr = MainCamera.transform;
        float camNear = MainCamera.nearClipPlane;
        float camFar = MainCamera.farClipPlane;
        float camFov = MainCamera.fieldOfView;
        float camAspect = MainCamera.aspect;

        Matrix4x4 frustumCorners = Matrix4x4.identity;

        // Unity's fieldOfView is vertical, so toTop uses half of it directly and toRight
        // multiplies the same extent by the aspect. For example, fov 60, aspect 1.5 and near 0.3
        // give toTop ≈ 0.173 and toRight ≈ 0.26.
        float fovWHalf = camFov * 0.5f;

        Vector3 toRight = camtr.right * camNear * Mathf.Tan(fovWHalf * Mathf.Deg2Rad) * camAspect;
        Vector3 toTop = camtr.up * camNear * Mathf.Tan(fovWHalf * Mathf.Deg2Rad);

        Vector3 topLeft = (camtr.forward * camNear - toRight + toTop);
        // Stretches the near-plane corner length by far/near so each ray reaches the far plane.
        // For example, length 0.38, near 0.3 and far 1000 give about 1267.
        float camScale = topLeft.magnitude * camFar / camNear;

        topLeft.Normalize();
        // In a symmetric frustum all four near-plane corners have the same length, so the one
        // camScale serves every corner.
        topLeft *= camScale;

        Vector3 topRight = (camtr.forward * camNear + toRight + toTop);
        topRight.Normalize();
        topRight *= camScale;

        Vector3 bottomRight = (camtr.forward * camNear + toRight - toTop);
        bottomRight.Normalize();
        bottomRight *= camScale;

        Vector3 bottomLeft = (camtr.forward * camNear - toRight - toTop);
        bottomLeft.Normalize();
        bottomLeft *= camScale;

        // The row order top-left, top-right, bottom-right, bottom-left matches the z values 0 to 3
        // on the quad's vertices in CustomGraphicsBlit.
        frustumCorners.SetRow(0, topLeft);
        frustumCorners.SetRow(1, topRight);
        frustumCorners.SetRow(2, bottomRight);
        frustumCorners.SetRow(3, bottomLeft);

        SetGlobalFogVars();

        var camPos = camtr.position;

        fogMaterial.SetMatrix("_FrustumCornersWS", frustumCorners);
        fogMaterial.SetVector("_CameraWS", camPos);

        CustomGraphicsBlit(source, destination, fogMaterial, 0);
    }

    /// <summary>
    /// Draws a quad over orthographic 0 to 1 space into dst, with src bound as _MainTex; each
    /// vertex's z holds its frustum-corner row index instead of depth.
    /// </summary>
    static void CustomGraphicsBlit(RenderTexture src, RenderTexture dst, Material mat, int pass)
    {
        // Making dst active first sends the GL quad into it, and PushMatrix and PopMatrix restore
        // the caller's matrices.
        RenderTexture.active = dst;

        mat.SetTexture("_MainTex", src);

        GL.PushMatrix();
        GL.LoadOrtho();

        mat.SetPass(pass);

        GL.Begin(GL.QUADS);

        GL.MultiTexCoord2(0, 0.0f, 0.0f);
        GL.Vertex3(0.0f, 0.0f, 3.0f); // BL

        GL.MultiTexCoord2(0, 1.0f, 0.0f);
        GL.Vertex3(1.0f, 0.0f, 2.0f); // BR

        GL.MultiTexCoord2(0, 1.0f, 1.0f);
        GL.Vertex3(1.0f, 1.0f, 1.0f); // TR

        GL.MultiTexCoord2(0, 0.0f, 1.0f);
        GL.Vertex3(0.0f, 1.0f, 0.0f); // TL

        GL.End();
        GL.PopMatrix();
    }

    public void SetFarClipDistance(float distance) {
        // When the current setting disallows distance changes, 1500 is written and the flag stays
        // false, so a Start that has not yet run still writes its own value.
        if(CurrentSetting.AllowFogDistanceChange) {
            Shader.SetGlobalFloat("_FarClipDistance", distance);
            farClipDistanceSetFromOutside = true;
        }
        else {
            Shader.SetGlobalFloat("_FarClipDistance", 1500f);
        }
    }
}
