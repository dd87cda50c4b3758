/*
 * Defines a plain exception type for a missing section, whose three standard constructors pass
 * straight through to Exception.
 */
using System;

[Serializable]
public class MissingSectionException : Exception
{
    public MissingSectionException() { }
    public MissingSectionException(string message) : base(message) { }
    public MissingSectionException(string message, Exception inner) : base(message, inner) { }
    /// <summary>
    /// Rebuilds the exception during serialization, as the Serializable attribute expects.
    /// </summary>
    protected MissingSectionException(
        System.Runtime.Serialization.SerializationInfo info,
        System.Runtime.Serialization.StreamingContext context)
        : base(info, context) { }
}
