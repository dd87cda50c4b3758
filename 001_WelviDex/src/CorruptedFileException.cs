using System;
using System.Runtime.Serialization;

/// <summary>
/// A save or settings file that could not be read back.
/// </summary>
[Serializable]
public class CorruptedFileException : Exception
{
    public CorruptedFileException()
    {
    }

    public CorruptedFileException(string message) : base(message)
    {
    }

    public CorruptedFileException(string message, Exception inner) : base(message, inner)
    {
    }

    protected CorruptedFileException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
}
