/*
 * Storage that reports itself initialized and never finds a save, while Save, Load, Delete and
 * Forget all reject with NotSupportedException. FilePath is always empty.
 */
using System;
using Google.FlatBuffers;
using WelviDex.Promises;
using UnityEngine;
using Galaxy.Api;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

namespace WelviDex.Storage
{
	public class DefaultStorage : BaseStorage
	{
	    public string FilePath
	    {
	        get { return string.Empty; }
	    }

        public override IPromise Initialize()
	    {
	        Initialized = true;
	        return Promise.Resolved();
	    }

	    public override IPromise Save()
	    {
	        return Promise.Rejected(new NotSupportedException());
	    }

	    public override IPromise<ISave> Load()
	    {
	        return Promise<ISave>.Rejected(new NotSupportedException());
	    }

        /// <summary>
        /// Resolves False rather than rejecting, so callers see no save instead of an error.
        /// </summary>
        public override IPromise<HasSaveStatus> HasSave()
	    {
	        return Promise<HasSaveStatus>.Resolved(HasSaveStatus.False);
	    }

	    public override IPromise Delete()
	    {
	        return Promise.Rejected(new NotSupportedException());
	    }

	    public override IPromise Forget()
	    {
            return Promise.Rejected(new NotSupportedException());
	    }
	}
}
