/*
 * GameSettings keeps every user option as a public field and can convert itself into IniData with
 * graphics, audio, gameplay and interface sections. The section and key names come from
 * GameSettingsMap. Instances come only from Default, which fills hard-coded values including the
 * current screen resolution, or from Empty, which leaves every field at its type default.
 * GameSettingsActions resolves an IGameSettingStorage in Awake and forwards the UI Save and Load
 * callbacks to it.
 */
using UnityEngine;
using WelviDex.SettingStorage;


public class GameSettings
{

    public Resolution resolution;
    public bool fullscreen;
    public bool vSync;
    public bool ssao;
    public bool dof;
    public bool antialiasing;
    public int shadowQuality;
    public float shadowDistance;

    public float master;
    public float music;
    public float effects;

    public string language;
    public bool invertY;

	public bool invertX;
    public bool birdInvertY;
    public float airHoriSensitivity;
    public float airVertSensitivity;
    public float groundHoriSensitivity;
    public float groundVertSensitivity;
    public bool zTilt;

    public bool compass;

    /// <summary>
    /// The constructor is private, so Default and Empty are the only ways to get an instance.
    /// </summary>
    private GameSettings()
    {
    }

    /// <summary>
    /// Each read builds a new object, so a caller changing its copy does not affect any other
    /// caller.
    /// </summary>
    public static GameSettings Default
	{
		get
		{
			GameSettings settings = new GameSettings();
            settings.SetGameSettingsDefaults();
			return settings;
		}
	}

	/// <summary>
	/// Leaves resolution as a zeroed struct, every bool false, every number 0 and language null.
	/// </summary>
	public static GameSettings Empty
    {
        get
        {
            return new GameSettings();
        }
    }

    /// <summary>
	/// Sets default game settings.
	/// </summary>
	private void SetGameSettingsDefaults() 
	{
        resolution = ScreenUtility.CurrentResolution;
        fullscreen = true;
        vSync = true;
        ssao = true;
        dof = true;
        antialiasing = true;
        shadowQuality = 4;
        shadowDistance = 150;
        master = 1;
        music = 1;
        effects = 1;
        language = "en";
        invertY = false;
        invertX = false;
        birdInvertY = true;
        airHoriSensitivity = 3;
        airVertSensitivity = 3;
        groundHoriSensitivity = 3;
        groundVertSensitivity = 3;
        zTilt = true;
        compass = true;
    }

    /// <summary>
    /// Each array passed to MakeSection alternates a key name with its value string, so entries
    /// must stay paired; for example, the audio array holds six strings forming three pairs.
    /// </summary>
    public IniParser.Model.IniData AsIni()
    {
        IniParser.Model.IniData ini = new IniParser.Model.IniData();

        // Floats are formatted with InvariantCulture so that 0.5 is written as "0.5" on every
        // system locale. Bools and ints use plain ToString, so a bool becomes "True" or "False".
        IniParser.Model.SectionData graphics = IniGameSettingStorage.MakeSection(GameSettingsMap.Get(GameSettingSection.Graphics),
            new string[]
            {
                GameSettingsMap.Get(GameSettingKey.Resolution), ResolutionHelper.ToReadable(resolution),
                GameSettingsMap.Get(GameSettingKey.Fullscreen), fullscreen.ToString(),
                GameSettingsMap.Get(GameSettingKey.VSync), vSync.ToString(),
                GameSettingsMap.Get(GameSettingKey.ScreenSpaceAmbientOcclusion), ssao.ToString(),
                GameSettingsMap.Get(GameSettingKey.DepthOfField), dof.ToString(),
                GameSettingsMap.Get(GameSettingKey.AntiAliasing), antialiasing.ToString(),
                GameSettingsMap.Get(GameSettingKey.ShadowQuality), shadowQuality.ToString(),
                GameSettingsMap.Get(GameSettingKey.ShadowDistance), shadowDistance.ToString(System.Globalization.CultureInfo.InvariantCulture)
            });

        IniParser.Model.SectionData sound = IniGameSettingStorage.MakeSection(GameSettingsMap.Get(GameSettingSection.Audio),
            new string[]
            {
                GameSettingsMap.Get(GameSettingKey.Master), master.ToString(System.Globalization.CultureInfo.InvariantCulture),
                GameSettingsMap.Get(GameSettingKey.Music), music.ToString(System.Globalization.CultureInfo.InvariantCulture),
                GameSettingsMap.Get(GameSettingKey.Effects), effects.ToString(System.Globalization.CultureInfo.InvariantCulture)
            });
        IniParser.Model.SectionData gameplay = IniGameSettingStorage.MakeSection(GameSettingsMap.Get(GameSettingSection.Gameplay),
            new string[]
            {
                GameSettingsMap.Get(GameSettingKey.Language), language,
                GameSettingsMap.Get(GameSettingKey.InvertY), invertY.ToString(),
                GameSettingsMap.Get(GameSettingKey.InvertX), invertX.ToString(),
                GameSettingsMap.Get(GameSettingKey.BirdInvertY), birdInvertY.ToString(),
                GameSettingsMap.Get(GameSettingKey.AirHoriSense), airHoriSensitivity.ToString(System.Globalization.CultureInfo.InvariantCulture),
                GameSettingsMap.Get(GameSettingKey.AirVertSense), airVertSensitivity.ToString(System.Globalization.CultureInfo.InvariantCulture),
                GameSettingsMap.Get(GameSettingKey.GroundHoriSense), groundHoriSensitivity.ToString(System.Globalization.CultureInfo.InvariantCulture),
                GameSettingsMap.Get(GameSettingKey.GroundVertSense), groundVertSensitivity.ToString(System.Globalization.CultureInfo.InvariantCulture),
                GameSettingsMap.Get(GameSettingKey.ZTilt), zTilt.ToString()
            });

        IniParser.Model.SectionData userInterface = IniGameSettingStorage.MakeSection(GameSettingsMap.Get(GameSettingSection.Interface),
            new string[]
            {
                GameSettingsMap.Get(GameSettingKey.Compass), compass.ToString()
            });

        // Sections are added in this order: graphics, audio, gameplay, then interface.
        ini.Sections.Add(graphics);
        ini.Sections.Add(sound);
        ini.Sections.Add(gameplay);
        ini.Sections.Add(userInterface);

        return ini;
    }
}

/// <summary>
/// Game settings actions.
/// Attach to an empty game object.
/// </summary>
public class GameSettingsActions : MonoBehaviour
{
    WelviDex.SettingStorage.IGameSettingStorage settingStorage;

	private void Awake()
	{
        // Save and Load use the storage resolved here, so they depend on Awake having run first.
        settingStorage = ServiceLocator.Resolve<WelviDex.SettingStorage.IGameSettingStorage>();
	}

	/// <summary>
	/// UI callback.
	/// </summary>
	public void Save()
	{
        // Both callbacks delegate entirely to the storage; this component never reads or writes a
        // GameSettings instance itself.
        settingStorage.Save();
	}


    /// <summary>
	/// UI callback.
	/// </summary>
	public void Load()
	{
		settingStorage.Load();
	}

}
