/*
 * Exception for storage used before it is ready, offering the three usual constructors plus the
 * protected one that rebuilds it from SerializationInfo during deserialization.
 */
using System;

namespace WelviDex.Storage
{
    [Serializable]
    public class NotReadyException : Exception
    {
        public NotReadyException() { }
        public NotReadyException(string message) : base(message) { }
        public NotReadyException(string message, Exception inner) : base(message, inner) { }

        protected NotReadyException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

}
