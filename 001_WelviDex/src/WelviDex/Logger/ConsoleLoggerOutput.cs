/*
 * A logger output that writes to the process console. Normal and warning messages go to standard
 * output; errors and exception messages go to standard error.
 */
using System;

using UnityEngine;

namespace WelviDex.Logger{
    public sealed class ConsoleLoggerOutput : ILoggerOutput {
        public string prefix;

        public void Log(string message){
            Console.WriteLine(message);
        }

		    public void Log(string message, GameObject gameObject){
            try {
                // The message is used as a composite format string with the object's name as {0}.
                // Without a {0} the name is dropped, and malformed braces throw a FormatException,
                // which falls back to printing the raw message.
                Console.WriteLine(message, gameObject.name);
            } catch (FormatException) {
                Console.WriteLine(message);
            }
        }

        public void LogWarning(string message) {
            Console.WriteLine(message);
        }

        public void LogError(string message){
            Console.Error.WriteLine(message);
        }

        public void LogException(Exception exception){
            Console.Error.WriteLine(exception.Message);
        }
    }
}
