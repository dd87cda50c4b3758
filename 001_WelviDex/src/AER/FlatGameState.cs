using Google.FlatBuffers;
using System;

namespace AER {
  /// <summary>
  /// Table with one optional string. Scene reads null when the field was never added.
  /// </summary>
  public struct FlatGameState : IFlatbufferObject {
    private Table __p;
    public ByteBuffer ByteBuffer { get { return __p.bb; } }
    public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
    public FlatGameState __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

    public string Scene { get { int o = __p.__offset(4); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
    public System.Nullable<ArraySegment<byte>> GetSceneBytes() { return __p.__vector_as_arraysegment(4); }

    /// <summary>
    /// Build the scene string before calling this. With the default offset of 0 the field is left
    /// out and Scene reads null.
    /// </summary>
    public static Offset<FlatGameState> CreateFlatGameState(FlatBufferBuilder builder,
      StringOffset sceneOffset = default(StringOffset)) {
      builder.StartTable(1);
      FlatGameState.AddScene(builder, sceneOffset);
      return FlatGameState.EndFlatGameState(builder);
    }

    public static void StartFlatGameState(FlatBufferBuilder builder) { builder.StartTable(1); }
    public static void AddScene(FlatBufferBuilder builder, StringOffset sceneOffset) { builder.AddOffset(0, sceneOffset.Value, 0); }
    public static Offset<FlatGameState> EndFlatGameState(FlatBufferBuilder builder) {
      int o = builder.EndTable();
      return new Offset<FlatGameState>(o);
    }
  };
};
