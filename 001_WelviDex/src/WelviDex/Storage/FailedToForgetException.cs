/*
 * Exception for a failed storage forget, offering the three usual constructors plus the protected
 * one that rebuilds a [Serializable] exception from SerializationInfo during deserialization.
 */
using System;

namespace WelviDex.Storage
{
    [Serializable]
    public class FailedToForgetException : Exception
    {
        public FailedToForgetException() { }
        public FailedToForgetException(string message) : base(message) { }
        public FailedToForgetException(string message, Exception inner) : base(message, inner) { }

        protected FailedToForgetException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context) : base(info, context)
        { }
    }
}
