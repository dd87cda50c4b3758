using System;
using UnityEngine;

namespace WelviDex.Logger
{
    /// <summary>
    /// Where the game's logger writes.
    /// </summary>
    public interface ILoggerOutput
    {
        void Log(string message);

        /// <summary>
        /// Same as Log(string), with a GameObject passed along beside the message.
        /// </summary>
        void Log(string message, GameObject gameObject);

        void LogWarning(string message);

        void LogError(string message);

        void LogException(Exception exception);
    }
}
