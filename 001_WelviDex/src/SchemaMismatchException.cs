/*
 * Exception that BinarySaveBuilder places in a failed result when a buffer lacks the expected file
 * identifier; it has the standard constructors, including the serialization one.
 */
using System;
using System.Runtime.Serialization;
using WelviDex.Results;
using WelviDex.Storage;

[Serializable]
public class SchemaMismatchException : Exception
{
    public SchemaMismatchException()
    {
    }

    public SchemaMismatchException(string message)
        : base(message)
    {
    }

    public SchemaMismatchException(string message, Exception inner)
        : base(message, inner)
    {
    }

    protected SchemaMismatchException(
        SerializationInfo info,
        StreamingContext context)
        : base(info, context)
    {
    }
}
