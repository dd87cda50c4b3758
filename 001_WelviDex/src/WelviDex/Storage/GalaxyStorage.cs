/*
 * Storage layer for the single save file. StorageFactory hands out a GalaxyStorage, and
 * BaseStorage holds the events shared by every storage. ComputerStorage keeps the file in
 * Paths.SaveFolder, while GalaxyStorage overrides its operations to use Galaxy cloud storage
 * instead. Both Save methods create a Save holding only the date and scene, raise OnSaveConstruct
 * so subscribers can fill it, serialize it with BinarySaveBuilder, and return a promise that is
 * already settled. Read and write errors come back as rejected promises rather than exceptions.
 */
using System;
using System.IO;
using Google.FlatBuffers;
using WelviDex.Logger;
using WelviDex.Promises;
using WelviDex.Results;
using UnityEngine;
using Galaxy.Api;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

namespace WelviDex.Storage
{
	using Logger = WelviDex.Logger.Logger;

	public static class StorageFactory
	{
		/// <summary>
		/// Makes no platform check, so every caller gets the Galaxy-backed storage.
		/// </summary>
		public static IStorage CreateStorage()
		{
			IStorage storage = new GalaxyStorage();
			return storage;
		}
	}

	public abstract class BaseStorage : IStorage
	{
        /// <summary>
        /// Raised with the new Save before serialization; subscribers fill in its data by changing
        /// the object they are passed.
        /// </summary>
        public event Action<ISave> OnSaveConstruct;
        public event Action<IPromise> OnStartedSaving;
        public event Action<IPromise<ISave>> OnStartedLoading;
        public event Action<IPromise<ISave>> OnStartedLoadingSettings;
        public event Action OnStorageCreated;
        public event Action OnStorageUnavailable;

        #region Protected methods

	    /// <summary>
	    /// Each Raise method copies the event to a local before the null check, so a handler
	    /// removed between the check and the call cannot cause a null invocation.
	    /// </summary>
	    protected virtual void RaiseOnSaveConstruct(global::ISave obj)
	    {
	        Action<ISave> handler = OnSaveConstruct;
            if(handler != null)
            {
                handler(obj);
            }
	    }

        protected virtual void RaiseOnStartedSaving(IPromise obj)
        {
            Action<IPromise> handler = OnStartedSaving;
            if (handler != null)
            {
                handler(obj);
            }
        }

        protected virtual void RaiseOnStartedLoading(IPromise<global::ISave> obj)
        {
            Action<IPromise<ISave>> handler = OnStartedLoading;
            if (handler != null)
            {
                handler(obj);
            }
        }

        protected virtual void RaiseOnStartedLoadingSettings(IPromise<global::ISave> obj)
        {
            Action<IPromise<ISave>> handler = OnStartedLoadingSettings;
            if (handler != null)
            {
                handler(obj);
            }
        }

        protected virtual void RaiseOnStorageCreated()
        {
            Action handler = OnStorageCreated;
            if (handler != null)
            {
                handler();
            }
        }

        protected virtual void RaiseOnStorageUnavailable()
        {
            Action handler = OnStorageUnavailable;
            if (handler != null)
            {
                handler();
            }
        }

        #endregion

        #region IStorage implementation

        public bool Initialized { get; protected set; }
        public abstract IPromise Initialize();

        public abstract IPromise Save();
        public abstract IPromise<ISave> Load();

        public abstract IPromise Delete();

        public abstract IPromise Forget();

        public abstract IPromise<HasSaveStatus> HasSave();
        #endregion
    }

    public abstract class ComputerStorage : BaseStorage
    {
        /// <summary>
        /// The same name is used for the local file and the Galaxy cloud file, giving aersave.fks.
        /// </summary>
        public const string DEFAULT_FILENAME = "aersave";
        protected const string EXTENSION = ".fks";
        protected BinarySaveBuilder saveBuilder;

        public string FilePath
        {
            get { return Paths.SaveFolder; }
        }

        protected ComputerStorage() : base()
        {
            saveBuilder = new BinarySaveBuilder();
        }

        public override IPromise Initialize()
        {
            Initialized = true;
            return Promise.Resolved();
        }

        public override IPromise Save()
        {
            // Only Date and Scene are set here. BinarySaveBuilder dereferences QuestData and
            // AreaData, and AreaData stays null unless an OnSaveConstruct handler assigns it.
            var save = new global::Save()
            {
                Date = DateTime.Now,
                Scene = SceneManager.GetActiveScene().name,
            };
            RaiseOnSaveConstruct(save);

            IPromise returnPromise;
            // Exceptions thrown while building are not caught and propagate out of Save instead of
            // rejecting the promise.
            var result = saveBuilder.Save(save);
            if (result.Success)
            {
                var buffer = result.Value;

                // The stream covers only the finished bytes, starting at Position and Offset bytes
                // long, so the unused front of the builder's array is not written.
                using (var stream = new MemoryStream(buffer.Buffer, buffer.Position, buffer.Offset))
                {
                    string filePath = Path.Combine(FilePath, DEFAULT_FILENAME + EXTENSION);
                    try
                    {
                        File.WriteAllBytes(filePath, stream.ToArray());
                        Logger.Log("[Flat][PASS] Save: " + filePath + "\n" + save);
                        returnPromise = Promise.Resolved();
                    }
                    catch (Exception e)
                    {
                        returnPromise = Promise.Rejected(e);
                    }
                }
            }
            else
            {
                returnPromise = Promise.Rejected(result.Error);
            }

            // Everything above runs synchronously, so listeners always receive a promise that is
            // already resolved or rejected.
            RaiseOnStartedSaving(returnPromise);
            return returnPromise;
        }

        public override IPromise<ISave> Load()
        {
            string filePath = Path.Combine(FilePath, DEFAULT_FILENAME + EXTENSION);
            FileInfo fileInfo = new FileInfo(filePath);
            // A missing file or a read failure returns before RaiseOnStartedLoading, so
            // OnStartedLoading fires only after parsing has been attempted.
            if (!fileInfo.Exists)
            {
                Logger.Log("[Flat][FAIL] Load <File not Found>: " + filePath);
                return Promise<ISave>.Rejected(new FileNotFoundException());
            }

            byte[] rawBytes;
            try
            {
                rawBytes = File.ReadAllBytes(filePath);
            }
            catch (Exception e)
            {
                return Promise<ISave>.Rejected(e);
            }

            ByteBuffer buffer = new ByteBuffer(rawBytes);
            BinarySaveBuilder saveBuilder = new BinarySaveBuilder();
            // A failed parse carries a SchemaMismatchException or CorruptedFileException, which
            // becomes the rejection reason.
            IResult<ISave> result = saveBuilder.Load(buffer);
            IPromise<ISave> returnPromise;

            if (result.Success)
            {
                Logger.Log("[Flat][PASS] Load: " + filePath + "\n" + result.Value);
                returnPromise = Promise<ISave>.Resolved(result.Value);
            }
            else
            {
                returnPromise = Promise<ISave>.Rejected(result.Error);
            }

            RaiseOnStartedLoading(returnPromise);
            return returnPromise;
        }

        /// <summary>
        /// Only checks that the file exists, so a corrupted file still reports True.
        /// </summary>
        public override IPromise<HasSaveStatus> HasSave()
        {
            string filePath = Path.Combine(FilePath, DEFAULT_FILENAME + EXTENSION);
            FileInfo fileInfo = new FileInfo(filePath);
            if (fileInfo.Exists)
            {
                Logger.Log(filePath + " has a save file.");
            }
            return Promise<HasSaveStatus>.Resolved(fileInfo.Exists ? HasSaveStatus.True : HasSaveStatus.False);
        }

        public override IPromise Delete()
        {
            string filePath = Path.Combine(FilePath, DEFAULT_FILENAME + EXTENSION);
            if (File.Exists(filePath))
            {
                // Exceptions from File.Delete are not caught and propagate to the caller.
                File.Delete(filePath);
                Logger.Log("[PASS] Delete: " + filePath);
                return Promise.Resolved();
            }
            else
            {
                return Promise.Rejected(new FileNotFoundException("File not found", filePath));
            }
        }

        public override IPromise Forget()
        {
            return Promise.Rejected(new NotSupportedException());
        }
    }

    public class GalaxyStorage : ComputerStorage
    {
	    public GalaxyStorage() : base()
	    {
	    }

        #region Init Values

        /// <summary>
        /// Size in bytes of the scratch array Load reads into; 51200 bytes is 50 KiB.
        /// </summary>
        private const uint MAX_FILE_SIZE = 51200;

        #endregion



	    #region IStorage implementation

        /// <summary>
        /// Marks the storage ready without calling Galaxy; any Galaxy failure surfaces later as a
        /// rejected promise from Save, Load or HasSave.
        /// </summary>
        public override IPromise Initialize()
	    {
            Initialized = true;
            return Promise.Resolved();
        }

        #endregion

        public override IPromise Save()
	    {
            var save = new global::Save()
            {
                Date = DateTime.Now,
                Scene = SceneManager.GetActiveScene().name,
            };
            RaiseOnSaveConstruct(save);

            IPromise returnPromise;
            var result = saveBuilder.Save(save);
            if (result.Success)
            {
                var buffer = result.Value;
                // FileWrite takes an array plus a length counted from index 0, so the finished
                // bytes are first copied to the front. For example, 200 bytes at index 824 of a
                // 1024-byte array become a 200-byte array.
                var stripptedBuffer = ByteUtility.StripUnusedBytes(buffer);

                try
                {
	                // Galaxy errors are logged and become the rejection reason.
	                GalaxyInstance.Storage().FileWrite(DEFAULT_FILENAME + EXTENSION, stripptedBuffer.Buffer, (uint)stripptedBuffer.Length);
                    returnPromise = Promise.Resolved();
                }
                catch (Exception e)
                {
                    Log("Error: " + e.Message);
                    returnPromise = Promise.Rejected(e);
                }
            }
            else
            {
                returnPromise = Promise.Rejected(result.Error);
            }

            RaiseOnStartedSaving(returnPromise);
            return returnPromise;
	    }

	    public override IPromise<ISave> Load()
	    {
	        // Reads into a fixed MAX_FILE_SIZE array, then copies only the dataSize bytes Galaxy
	        // reports into an exact-size array. This puts the FlatBuffer root at index 0 and
	        // leaves the unused bytes out.
	        uint maxLoadFilesize = MAX_FILE_SIZE;
	        var bufferArray = new byte[maxLoadFilesize];
	        uint dataSize;
	        try
	        {
	            dataSize = GalaxyInstance.Storage().FileRead(DEFAULT_FILENAME + EXTENSION, bufferArray, maxLoadFilesize);
	        }
	        catch (Exception e)
	        {
	            Log("Error: " + e.Message);
	            return Promise<ISave>.Rejected(e);
	        }

	        var buffer = new byte[dataSize];
	        Buffer.BlockCopy(bufferArray, 0, buffer, 0, (int) dataSize);
	        ByteBuffer flatBuffer = new ByteBuffer(buffer);
	        BinarySaveBuilder saveBuilder = new BinarySaveBuilder();
	        IResult<ISave> result = saveBuilder.Load(flatBuffer);
	        IPromise<ISave> returnPromise;

            if (result.Success)
	        {
                returnPromise = Promise<ISave>.Resolved(result.Value);
	        }
	        else
	        {
                returnPromise = Promise<ISave>.Rejected(result.Error);
	        }

	        RaiseOnStartedLoading(returnPromise);
	        return returnPromise;
	    }

        /// <summary>
        /// Deleting the cloud file is not supported, unlike ComputerStorage.Delete.
        /// </summary>
        public override IPromise Delete()
        {
            return Promise.Rejected(new NotSupportedException());
        }

        public override IPromise Forget()
        {
            return Promise.Rejected(new NotSupportedException());
        }

        /// <summary>
        /// A Galaxy error rejects the promise instead of being reported as False.
        /// </summary>
        public override IPromise<HasSaveStatus> HasSave()
	    {
            bool hasSave;
            try
            {
                hasSave = GalaxyInstance.Storage().FileExists(DEFAULT_FILENAME + EXTENSION);
            }
            catch (Exception e)
            {
                Log("Error: " + e.Message);
                return Promise<HasSaveStatus>.Rejected(e);
            }
            return Promise<HasSaveStatus>.Resolved(hasSave ? HasSaveStatus.True : HasSaveStatus.False);
        }

        /// <summary>
        /// Adds a prefix to every Galaxy storage log line; no space separates the prefix from the
        /// message.
        /// </summary>
        private void Log(string message)
        {
            Logger.Log("[Galaxy Storage]" + message);
        }
    }
}
