using System;
using WelviDex.Promises;
using WelviDex.Results;

namespace WelviDex.SettingStorage
{
    /// <summary>
    /// Where the game's settings live: read and set by section and key, saved and loaded as a whole.
    /// </summary>
    public interface IGameSettingStorage
    {
        bool Initialized { get; }

        event EventHandler<SavedEventArgs> OnSaved;

        event EventHandler<LoadedEventArgs> OnLoaded;

        event EventHandler<FailureEventArgs> OnFailure;

        event Action OnStorageSetToDefault;

        IPromise Initialize();

        IPromise Save();

        IPromise Load();

        bool SettingsExist();

        /// <summary>
        /// Each getter comes in two forms: one keyed by GameSettingSection and GameSettingKey, one
        /// keyed by plain strings.
        /// </summary>
        IResult<bool> GetSettingAsBool(GameSettingSection section, GameSettingKey key);

        IResult<int> GetSettingAsInt(GameSettingSection section, GameSettingKey key);

        IResult<float> GetSettingAsFloat(GameSettingSection section, GameSettingKey key);

        IResult<string> GetSettingAsString(GameSettingSection section, GameSettingKey key);

        IResult<bool> GetSettingAsBool(string section, string key);

        IResult<int> GetSettingAsInt(string section, string key);

        IResult<float> GetSettingAsFloat(string section, string key);

        IResult<string> GetSettingAsString(string section, string key);

        /// <summary>
        /// Setters take the value first and then section and key, and they only have a string-keyed
        /// form.
        /// </summary>
        IResult<float> SetSetting(float setting, string section, string key);

        IResult<int> SetSetting(int setting, string section, string key);

        IResult<bool> SetSetting(bool setting, string section, string key);

        IResult<string> SetSetting(string setting, string section, string key);
    }
}
