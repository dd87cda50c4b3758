/*
 * A static logging front end. Every call forwards to whichever ILoggerOutput is current at call
 * time, which defaults to UnityLoggerOutput and can be swapped through LoggerOutput, for example
 * for ConsoleLoggerOutput.
 */
using System;

using UnityEngine;

namespace WelviDex.Logger{
    public static class Logger {
        public static ILoggerOutput LoggerOutput{
            get{
                return loggerOutput;
            }
            // Because the field is static, replacing the output affects every later call from
            // every caller.
            set{
                loggerOutput = value;
            }
        }

        private static ILoggerOutput loggerOutput = new UnityLoggerOutput();

        public static void Log(string message){
            LoggerOutput.Log(message);
        }

        public static void Log(string message, GameObject gameObject){
            LoggerOutput.Log(message, gameObject);
        }

        public static void LogWarning(string message){
            LoggerOutput.LogWarning(message);
        }

        public static void LogError(string message){
            LoggerOutput.LogError(message);
        }

        public static void LogException(Exception exception){
            LoggerOutput.LogException(exception);
        }
    }
}
