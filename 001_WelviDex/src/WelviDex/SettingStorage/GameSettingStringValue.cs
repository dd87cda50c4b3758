/*
 * Caches one string setting read through the resolved storage; Value returns the cached copy.
 */
using System;

namespace WelviDex.SettingStorage
{
    [Serializable]
    public class GameSettingStringValue : GameSettingValue<string>
    {
        private string value;

        public GameSettingStringValue()
        {

        }

        public override string Value
        {
            get
            {
                return this.value;
            }
        }

        public override void CacheValue()
        {
            var settingStorage = ServiceLocator.Resolve<IGameSettingStorage>();
            var found = settingStorage.GetSettingAsString(GameSettingsMap.Get(this.Section), GameSettingsMap.Get(this.Key));

            // Value is null until CacheValue runs, but a failed lookup gives an empty string, so
            // callers may see either one for an absent setting.
            this.value = found.Success ? found.Value : string.Empty;
        }
    }
}
