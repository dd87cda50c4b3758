/*
 * Caches one integer setting read through the resolved storage; Value returns the cached copy.
 */
using System;

namespace WelviDex.SettingStorage
{
    [Serializable]
    public class GameSettingIntValue : GameSettingValue<int>
    {
        private int value;

        public GameSettingIntValue()
        {

        }

        public override int Value
        {
            get
            {
                return this.value;
            }
        }

        public override void CacheValue()
        {
            var settingStorage = ServiceLocator.Resolve<IGameSettingStorage>();
            var found = settingStorage.GetSettingAsInt(GameSettingsMap.Get(this.Section), GameSettingsMap.Get(this.Key));

            // A failed lookup and a value that was never cached both give 0, so Value cannot tell
            // a stored 0 from a missing setting.
            this.value = found.Success ? found.Value : 0;
        }
    }
}
