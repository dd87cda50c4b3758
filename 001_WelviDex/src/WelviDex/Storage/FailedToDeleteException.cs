/*
 * Exception for a failed storage delete, offering the three usual constructors plus the protected
 * one that rebuilds a [Serializable] exception from SerializationInfo during deserialization.
 */
using System;

namespace WelviDex.Storage
{
    [Serializable]
    public class FailedToDeleteException : Exception
    {
        public FailedToDeleteException() { }
        public FailedToDeleteException(string message) : base(message) { }
        public FailedToDeleteException(string message, Exception inner) : base(message, inner) { }

        protected FailedToDeleteException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context)
        { }
    }
}
