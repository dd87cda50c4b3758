/*
 * Exception with the usual message and inner-exception constructors, plus the protected
 * constructor that runtime serialization uses to rebuild it.
 */
using System;
using System.Runtime.Serialization;
using WelviDex.Results;

[Serializable]
public class InitialiaztionException : Exception
{
    public InitialiaztionException()
    {
    }

    public InitialiaztionException(string message)
        : base(message)
    {
    }

    public InitialiaztionException(string message, Exception inner)
        : base(message, inner)
    {
    }

    protected InitialiaztionException(
        SerializationInfo info,
        StreamingContext context)
        : base(info, context)
    {
    }
}
