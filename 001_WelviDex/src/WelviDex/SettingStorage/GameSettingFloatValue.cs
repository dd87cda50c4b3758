/*
 * Caches one float setting read through the resolved storage, falling back to the constructor's
 * default when the lookup fails.
 */
using System;

namespace WelviDex.SettingStorage
{
    [Serializable]
    public class GameSettingFloatValue : GameSettingValue<float>
    {
        private float value;

        public GameSettingFloatValue(float defaultValue)
        {
            this.Default = defaultValue;
        }

        public override float Value
        {
            get
            {
                return this.value;
            }
        }

        public override void CacheValue()
        {
            var settingStorage = ServiceLocator.Resolve<IGameSettingStorage>();
            var found = settingStorage.GetSettingAsFloat(GameSettingsMap.Get(this.Section), GameSettingsMap.Get(this.Key));

            // Before CacheValue runs, Value is 0 rather than Default.
            // PlayerPrefsGameSettingStorage's float read never fails, so with that storage a
            // missing entry yields 0.
            this.value = found.Success ? found.Value : this.Default;
        }
    }
}
