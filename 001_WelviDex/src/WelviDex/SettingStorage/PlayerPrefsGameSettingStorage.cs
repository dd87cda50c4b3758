/// <summary>
/// An abstract game setting storage that uses the PlayerPrefs api.
/// </summary>
namespace WelviDex.SettingStorage
{
    using WelviDex.Promises;
    using WelviDex.Results;
    using System;
    using System.Runtime.Serialization;
    using UnityEngine;

    /// <summary>
    /// Keeps each setting as one PlayerPrefs entry named by the section string followed directly by
    /// the key string, with no separator. For example, a section mapped to "Audio" and a key mapped
    /// to "Master" would use the entry "AudioMaster". The enum overloads map through
    /// GameSettingsMap and hand off to the string overloads, and every method finishes
    /// synchronously.
    /// </summary>
    public abstract class PlayerPrefsGameSettingStorage : BaseGameSettingStorage
    {
        /// <summary>
        /// Marker entry: absent or 0 means the defaults were never written, and Initialize sets it
        /// to 1 once they have been.
        /// </summary>
        private const string CONTROL_KEY = "hasSettings";

        /// <summary>
        /// Put into the NotOkay result of GetSettingAsBool when the entry is missing; nothing here
        /// throws it.
        /// </summary>
        [Serializable]
        public class FailedToFetchPreferenceException : Exception
        {
            public FailedToFetchPreferenceException()
            {
            }

            public FailedToFetchPreferenceException(string message) : base(message)
            {
            }

            public FailedToFetchPreferenceException(string message, Exception inner) : base(message, inner)
            {
            }

            protected FailedToFetchPreferenceException(
              SerializationInfo info,
              StreamingContext context) : base(info, context)
            {
            }
        }

        /// <summary>
        /// Writes the defaults only on the first run against a given PlayerPrefs store, so later
        /// runs keep the player's changes. It returns an already resolved promise because all the
        /// work is done before it returns.
        /// </summary>
        public override IPromise Initialize()
        {
            int hasSettings = PlayerPrefs.GetInt(CONTROL_KEY, 0);

            if (hasSettings == 0)
            {
                SetDefaults();
                // Set after SetDefaults, so if SetDefaults throws, the marker stays unset and the
                // next Initialize tries again.
                PlayerPrefs.SetInt(CONTROL_KEY, 1);
            }

            return Promise.Resolved();
        }

        /// <summary>
        /// Each enum overload converts section and key to strings through GameSettingsMap and
        /// delegates to the matching string overload, so both paths reach the same entry.
        /// </summary>
        public override IResult<bool> GetSettingAsBool(GameSettingSection section, GameSettingKey key)
        {
            string sectionString = GameSettingsMap.Get(section);
            string keyString = GameSettingsMap.Get(key);

            return this.GetSettingAsBool(sectionString, keyString);
        }

        public override IResult<float> GetSettingAsFloat(GameSettingSection section, GameSettingKey key)
        {
            string sectionString = GameSettingsMap.Get(section);
            string keyString = GameSettingsMap.Get(key);

            return this.GetSettingAsFloat(sectionString, keyString);
        }

        public override IResult<int> GetSettingAsInt(GameSettingSection section, GameSettingKey key)
        {
            string sectionString = GameSettingsMap.Get(section);
            string keyString = GameSettingsMap.Get(key);

            return this.GetSettingAsInt(sectionString, keyString);
        }

        public override IResult<string> GetSettingAsString(GameSettingSection section, GameSettingKey key)
        {
            string sectionString = GameSettingsMap.Get(section);
            string keyString = GameSettingsMap.Get(key);

            return this.GetSettingAsString(sectionString, keyString);
        }

        /// <summary>
        /// Uses int.MinValue as the missing-entry marker, since PlayerPrefs returns the given
        /// default for an absent key. Stored bools are 1 or 0, and any other stored int, such as 2,
        /// reads as false.
        /// </summary>
        public override IResult<bool> GetSettingAsBool(string section, string key)
        {
            int found = PlayerPrefs.GetInt(section + key, int.MinValue);

            if (found == int.MinValue)
            {
                return Result<bool>.NotOkay(new FailedToFetchPreferenceException("Failed to fetch " + section + key));
            }

            bool boolVal = found == 1;

            return Result<bool>.Okay(boolVal);
        }

        /// <summary>
        /// There is no missing check here: PlayerPrefs.GetFloat returns 0 for an absent entry, so
        /// this always reports success, and an unset key yields Okay(0).
        /// </summary>
        public override IResult<float> GetSettingAsFloat(string section, string key)
        {
            float found = PlayerPrefs.GetFloat(section + key);

            return Result<float>.Okay(found);
        }

        /// <summary>
        /// This also always succeeds, giving 0 for an absent entry.
        /// </summary>
        public override IResult<int> GetSettingAsInt(string section, string key)
        {
            int found = PlayerPrefs.GetInt(section + key);

            return Result<int>.Okay(found);
        }

        /// <summary>
        /// This always succeeds, giving an empty string for an absent entry.
        /// </summary>
        public override IResult<string> GetSettingAsString(string section, string key)
        {
            string val = PlayerPrefs.GetString(section + key);

            return Result<string>.Okay(val);
        }

        /// <summary>
        /// Stores the bool as int 1 or 0 so GetSettingAsBool can read it back, and echoes the input
        /// in an Okay result. Like the other setters, it changes PlayerPrefs in memory, and Save
        /// forces the write to disk.
        /// </summary>
        public override IResult<bool> SetSetting(bool setting, string section, string key)
        {
            int boolVal = setting ? 1 : 0;

            PlayerPrefs.SetInt(section + key, boolVal);

            return Result<bool>.Okay(setting);
        }

        /// <summary>
        /// The float, int and string setters write under the same concatenated name and echo the
        /// value; none of them can report failure.
        /// </summary>
        public override IResult<float> SetSetting(float setting, string section, string key)
        {
            PlayerPrefs.SetFloat(section + key, setting);

            return Result<float>.Okay(setting);
        }

        public override IResult<int> SetSetting(int setting, string section, string key)
        {
            PlayerPrefs.SetInt(section + key, setting);

            return Result<int>.Okay(setting);
        }

        public override IResult<string> SetSetting(string setting, string section, string key)
        {
            PlayerPrefs.SetString(section + key, setting);

            return Result<string>.Okay(setting);
        }

        /// <summary>
        /// Flushes PlayerPrefs to disk, then raises the saved event before returning, so listeners
        /// run synchronously inside Save.
        /// </summary>
        public override IPromise Save()
        {
            PlayerPrefs.Save();

            this.RaiseOnSaved(new SavedEventArgs());

            return Promise.Resolved();
        }

        /// <summary>
        /// Reads nothing, since the getters query PlayerPrefs on every call; it only raises the
        /// loaded event.
        /// </summary>
        public override IPromise Load()
        {
            this.RaiseOnLoaded(new LoadedEventArgs());

            return Promise.Resolved();
        }

        /// <summary>
        /// Overwrites every listed setting with its default and then saves. The resolution and
        /// language defaults come from the current screen resolution and the loaded language at the
        /// time of the call. The literal's type picks the SetSetting overload, so 4 is stored as an
        /// int and 150f and 5f as floats, and each must be read back with the matching getter.
        /// </summary>
        public void SetDefaults()
        {
            // Graphics settings go under the section mapped from GameSettingSection.Graphics,
            // which is held in resolutionSection.
            string resolutionSection = GameSettingsMap.Get(GameSettingSection.Graphics);
            string audioSection = GameSettingsMap.Get(GameSettingSection.Audio);
            string gameplaySection = GameSettingsMap.Get(GameSettingSection.Gameplay);
            string interfaceSection = GameSettingsMap.Get(GameSettingSection.Interface);

            //Resolution: default resolution
            SetSetting(
                ResolutionHelper.ToReadable(ScreenUtility.CurrentResolution),
                resolutionSection,
                GameSettingsMap.Get(GameSettingKey.Resolution));

            //Fullscreen: true
            SetSetting(
                true,
                resolutionSection,
                GameSettingsMap.Get(GameSettingKey.Fullscreen));

            //VSync: true
            SetSetting(
                true,
                resolutionSection,
                GameSettingsMap.Get(GameSettingKey.VSync));

            //Ambient: true
            SetSetting(
                true,
                resolutionSection,
                GameSettingsMap.Get(GameSettingKey.ScreenSpaceAmbientOcclusion));

            //Depth of Field: true
            SetSetting(
                true,
                resolutionSection,
                GameSettingsMap.Get(GameSettingKey.DepthOfField));

            //Antialias: true
            SetSetting(
                true,
                resolutionSection,
                GameSettingsMap.Get(GameSettingKey.AntiAliasing));

            //Shadow Quality: 4
            SetSetting(
                4,
                resolutionSection,
                GameSettingsMap.Get(GameSettingKey.ShadowQuality));

            //Shadow Distance : 150
            SetSetting(
                150f,
                resolutionSection,
                GameSettingsMap.Get(GameSettingKey.ShadowDistance));

            //MASTER : 1
            SetSetting(
                1f,
                audioSection,
                GameSettingsMap.Get(GameSettingKey.Master));

            //MUSIC : 1
            SetSetting(
                1f,
                audioSection,
                GameSettingsMap.Get(GameSettingKey.Music));

            //EFFECTS : 1
            SetSetting(
                1f,
                audioSection,
                GameSettingsMap.Get(GameSettingKey.Effects));

            //Language
            SetSetting(
                SmartLocalization.LanguageManager.Instance.LoadedLanguage,
                gameplaySection,
                GameSettingsMap.Get(GameSettingKey.Language));

            //Invert Y: false
            SetSetting(
                false,
                gameplaySection,
                GameSettingsMap.Get(GameSettingKey.InvertY));

            //Invert X: false
            SetSetting(
                false,
                gameplaySection,
                GameSettingsMap.Get(GameSettingKey.InvertX));

            //Bird Invert Y: true
            SetSetting(
                true,
                gameplaySection,
                GameSettingsMap.Get(GameSettingKey.BirdInvertY));

            //Air Hori Sense: 5
            SetSetting(
                5f,
                gameplaySection,
                GameSettingsMap.Get(GameSettingKey.AirHoriSense));

            //Air Vert Sense: 5
            SetSetting(
                5f,
                gameplaySection,
                GameSettingsMap.Get(GameSettingKey.AirVertSense));

            //Ground Hori Sense: 5
            SetSetting(
                5f,
                gameplaySection,
                GameSettingsMap.Get(GameSettingKey.GroundHoriSense));

            //Ground Vert Sense: 5
            SetSetting(
                5f,
                gameplaySection,
                GameSettingsMap.Get(GameSettingKey.GroundVertSense));

            //ZTilt
            SetSetting(
               true,
               gameplaySection,
               GameSettingsMap.Get(GameSettingKey.ZTilt));

            //Compass
            SetSetting(
                true,
                interfaceSection,
                GameSettingsMap.Get(GameSettingKey.Compass));

            // Saving here also raises the saved event during first-run setup from Initialize.
            this.Save();
        }
    }
}
