/*
 * Defines the argument types passed to setting-storage event handlers; only FailureEventArgs
 * carries data, the exception that caused the failure.
 */
using System;

namespace WelviDex.SettingStorage
{
    public class SavedEventArgs : EventArgs
    {
    }

    public class LoadedEventArgs : EventArgs
    {
    }

    public class FailureEventArgs : EventArgs
    {
        #region Public properties
        public Exception Exception { get; private set; } 
        #endregion

        #region Constructors
        public FailureEventArgs(Exception exception)
        {
            Exception = exception;
        } 
        #endregion
    }
}
