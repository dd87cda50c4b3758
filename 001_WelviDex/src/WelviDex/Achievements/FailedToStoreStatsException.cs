/*
 * Exception for a failed stats store. It offers the standard constructors for no arguments, a
 * message, and a message with an inner exception, plus the protected constructor used when a
 * Serializable exception is deserialized.
 */
using System;
using System.Runtime.Serialization;

namespace WelviDex.Achievements
{
    [Serializable]
    public class FailedToStoreStatsException : Exception
    {
        public FailedToStoreStatsException()
        {
        }

        public FailedToStoreStatsException(string message) : base(message)
        {
        }

        public FailedToStoreStatsException(string message, Exception inner) : base(message, inner)
        {
        }

        protected FailedToStoreStatsException(
            SerializationInfo info,
            StreamingContext context) : base(info, context)
        {
        }
    }
}
