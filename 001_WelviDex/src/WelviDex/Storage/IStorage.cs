using System;
using WelviDex.Promises;

namespace WelviDex.Storage
{
    /// <summary>
    /// Where the game's save lives: saving, loading, deleting it, and asking whether there is one.
    /// </summary>
    public interface IStorage
    {
        bool Initialized { get; }

        /// <summary>Raised while a save is built, so each system can write its part into it.</summary>
        event Action<ISave> OnSaveConstruct;

        event Action<IPromise> OnStartedSaving;

        event Action<IPromise<ISave>> OnStartedLoading;

        event Action<IPromise<ISave>> OnStartedLoadingSettings;

        event Action OnStorageCreated;

        event Action OnStorageUnavailable;

        IPromise Initialize();

        IPromise Save();

        IPromise<ISave> Load();

        IPromise Delete();

        IPromise Forget();

        IPromise<HasSaveStatus> HasSave();
    }
}
