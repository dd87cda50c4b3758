/*
 * Serves as the common base for setting stores. It declares the load, save and typed get/set
 * operations as abstract and owns the events that report saves, loads, failures and a reset to
 * defaults. Subclasses decide when to call the protected Raise methods, which are the only way
 * those events fire. Getters and setters report failure through IResult rather than by throwing.
 */
using System;
using WelviDex.Promises;
using WelviDex.Results;

namespace WelviDex.SettingStorage
{
    public abstract class BaseGameSettingStorage : IGameSettingStorage
    {
        /// <summary>
        /// Only subclasses can set this; it starts false.
        /// </summary>
        public bool Initialized { get; protected set; }

        public abstract IPromise Initialize();
        public abstract IPromise Save();
        public abstract IPromise Load();

        public abstract IResult<bool> GetSettingAsBool(GameSettingSection section, GameSettingKey key);

        public abstract IResult<int> GetSettingAsInt(GameSettingSection section, GameSettingKey key);

        public abstract IResult<float> GetSettingAsFloat(GameSettingSection section, GameSettingKey key);

        public abstract IResult<string> GetSettingAsString(GameSettingSection section, GameSettingKey key);

        public abstract IResult<bool> GetSettingAsBool(string section, string key);

        public abstract IResult<int> GetSettingAsInt(string section, string key);

        public abstract IResult<float> GetSettingAsFloat(string section, string key);

        public abstract IResult<string> GetSettingAsString(string section, string key);

        public abstract IResult<float> SetSetting(float setting, string section, string key);

        public abstract IResult<int> SetSetting(int setting, string section, string key);

        public abstract IResult<bool> SetSetting(bool setting, string section, string key);

        public abstract IResult<string> SetSetting(string setting, string section, string key);

        public event EventHandler<SavedEventArgs> OnSaved;

        public event EventHandler<LoadedEventArgs> OnLoaded;

        public event EventHandler<FailureEventArgs> OnFailure;

        public event Action OnStorageSetToDefault;

        /// <summary>
        /// Each Raise method copies the handler to a local first, so a handler removed between the
        /// null check and the call cannot cause a NullReferenceException.
        /// </summary>
        protected virtual void RaiseOnStorageSetToDefault()
        {
            var onStorageSetToDefault = OnStorageSetToDefault;
            if (onStorageSetToDefault != null) onStorageSetToDefault();
        }

        protected virtual void RaiseOnSaved(SavedEventArgs e)
        {
            var onSaved = OnSaved;
            if (onSaved != null) onSaved(this, e);
        }

        protected virtual void RaiseOnLoaded(LoadedEventArgs e)
        {
            var onLoaded = OnLoaded;
            if (onLoaded != null) onLoaded(this, e);
        }

        protected virtual void RaiseOnFailure(FailureEventArgs e)
        {
            var onFailure = OnFailure;
            if (onFailure != null) onFailure(this, e);
        }

        /// <summary>
        /// Returns true unless a subclass overrides it; the INI stores check whether their file
        /// exists.
        /// </summary>
        public virtual bool SettingsExist()
        {
            return true;
        }
    }
}
