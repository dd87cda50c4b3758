/*
 * Caches one boolean setting. CacheValue looks it up in the storage resolved through
 * ServiceLocator, using Section and Key mapped to strings by GameSettingsMap, and Value only
 * returns that copy, which stays false until CacheValue runs.
 */
using System;

namespace WelviDex.SettingStorage
{
    [Serializable]
    public class GameSettingBoolValue : GameSettingValue<bool>
    {
        private bool value = false;

        public GameSettingBoolValue()
        {

        }

        public override bool Value
        {
            get
            {
                return this.value;
            }
        }

        public override void CacheValue()
        {
            var settingStorage = ServiceLocator.Resolve<IGameSettingStorage>();
            var found = settingStorage.GetSettingAsBool(GameSettingsMap.Get(this.Section), GameSettingsMap.Get(this.Key));

            // A failed lookup counts as false, the same as a stored false.
            this.value = found.Success && found.Value;
        }
    }
}
