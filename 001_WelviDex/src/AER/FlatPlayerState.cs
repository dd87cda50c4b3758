using Google.FlatBuffers;
using System;

namespace AER {
  /// <summary>
  /// Position and Rotation are inline structs, and each getter returns null when its field was not
  /// added.
  /// </summary>
  public struct FlatPlayerState : IFlatbufferObject {
    private Table __p;
    public ByteBuffer ByteBuffer { get { return __p.bb; } }
    public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
    public FlatPlayerState __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

    public FlatVector3? Position { get { int o = __p.__offset(4); return o != 0 ? (FlatVector3?)(new AER.FlatVector3()).__assign(o + __p.bb_pos, __p.bb) : null; } }
    public FlatQuaternion? Rotation { get { int o = __p.__offset(6); return o != 0 ? (FlatQuaternion?)(new AER.FlatQuaternion()).__assign(o + __p.bb_pos, __p.bb) : null; } }
    public string State { get { int o = __p.__offset(8); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
    public System.Nullable<ArraySegment<byte>> GetStateBytes() { return __p.__vector_as_arraysegment(8); }

    /// <summary>
    /// There is no Create helper. Build each struct right before its Add call, between Start and
    /// End, and build the state string before Start.
    /// </summary>
    public static void StartFlatPlayerState(FlatBufferBuilder builder) { builder.StartTable(3); }
    public static void AddPosition(FlatBufferBuilder builder, Offset<AER.FlatVector3> positionOffset) { builder.AddStruct(0, positionOffset.Value, 0); }
    public static void AddRotation(FlatBufferBuilder builder, Offset<AER.FlatQuaternion> rotationOffset) { builder.AddStruct(1, rotationOffset.Value, 0); }
    public static void AddState(FlatBufferBuilder builder, StringOffset stateOffset) { builder.AddOffset(2, stateOffset.Value, 0); }
    public static Offset<FlatPlayerState> EndFlatPlayerState(FlatBufferBuilder builder) {
      int o = builder.EndTable();
      return new Offset<FlatPlayerState>(o);
    }
  };
};
