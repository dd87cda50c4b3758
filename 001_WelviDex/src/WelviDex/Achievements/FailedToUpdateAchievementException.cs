/*
 * Exception for a failed achievement update. It offers the standard constructors for no arguments,
 * a message, and a message with an inner exception, plus the protected constructor used when a
 * Serializable exception is deserialized.
 */
using System;
using System.Runtime.Serialization;

namespace WelviDex.Achievements
{
    [Serializable]
    public class FailedToUpdateAchievementException : Exception
    {
        public FailedToUpdateAchievementException()
        {
        }

        public FailedToUpdateAchievementException(string message) : base(message)
        {
        }

        public FailedToUpdateAchievementException(string message, Exception inner) : base(message, inner)
        {
        }

        protected FailedToUpdateAchievementException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
