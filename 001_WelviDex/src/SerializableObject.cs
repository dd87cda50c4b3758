/*
 * Abstract base for custom serialization: subclasses write their data in GetObjectData, and the
 * protected constructor matches the deserialization signature but reads nothing.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
public abstract class SerializableObject : ISerializable
{
	public abstract void GetObjectData(SerializationInfo info, StreamingContext context);

    protected SerializableObject()
    {
    }

    protected SerializableObject(SerializationInfo info, StreamingContext context) : base()
    {
    }
}
