using Google.FlatBuffers;

/// <summary>
/// Part of the save that writes itself into the save's buffer and answers the vector it wrote.
/// </summary>
public interface IFlatSavable<T>
{
    VectorOffset Save(FlatBufferBuilder builder, Save save);
}
