/*
 * A logger output that passes each call to the matching UnityEngine.Debug method, so messages
 * reach the Unity console with their usual severity.
 */
using System;

using UnityEngine;

namespace WelviDex.Logger{
    public sealed class UnityLoggerOutput : ILoggerOutput {
        public void Log(string message){
            UnityEngine.Debug.Log(message);
        }

        /// <summary>
        /// Passing the GameObject as context lets the Unity console highlight that object when the
        /// entry is selected.
        /// </summary>
        public void Log(string message, GameObject gameObject){
            UnityEngine.Debug.Log(message, gameObject);
        }

        public void LogWarning(string message){
            UnityEngine.Debug.LogWarning(message);
        }

        public void LogError(string message){
            UnityEngine.Debug.LogError(message);
        }

        public void LogException(Exception exception){
            UnityEngine.Debug.LogException(exception);
        }
    }
}
