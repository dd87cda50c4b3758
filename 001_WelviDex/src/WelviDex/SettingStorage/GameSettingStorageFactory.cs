/*
 * Creates a new PCGameSettingStorage on every call and returns it as an IGameSettingStorage.
 */
namespace WelviDex.SettingStorage
{
    public static class GameSettingStorageFactory
    {
        public static IGameSettingStorage CreateStorage()
        {
            IGameSettingStorage storage = new PCGameSettingStorage();
            return storage;
        }
    }
}
