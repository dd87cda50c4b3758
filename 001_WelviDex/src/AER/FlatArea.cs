using Google.FlatBuffers;
using System;

namespace AER {
  /// <summary>
  /// Table with an optional string and bool. Getter offsets 4 and 6 are slots 0 and 1 (offset = 4 +
  /// 2 × slot), so a slot number changes only together with its getter.
  /// </summary>
  public struct FlatArea : IFlatbufferObject {
    private Table __p;
    public ByteBuffer ByteBuffer { get { return __p.bb; } }
    public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
    public FlatArea __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

    public string Identifier { get { int o = __p.__offset(4); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
    public System.Nullable<ArraySegment<byte>> GetIdentifierBytes() { return __p.__vector_as_arraysegment(4); }
    public bool State { get { int o = __p.__offset(6); return o != 0 ? 0!=__p.bb.Get(o + __p.bb_pos) : (bool)false; } }

    /// <summary>
    /// The identifier string must be created before this call, because FlatBuffers does not allow
    /// building one object inside another.
    /// </summary>
    public static Offset<FlatArea> CreateFlatArea(FlatBufferBuilder builder,
      StringOffset identifierOffset = default(StringOffset),
      bool state = false) {
      builder.StartTable(2);
      FlatArea.AddIdentifier(builder, identifierOffset);
      FlatArea.AddState(builder, state);
      return FlatArea.EndFlatArea(builder);
    }

    public static void StartFlatArea(FlatBufferBuilder builder) { builder.StartTable(2); }
    public static void AddIdentifier(FlatBufferBuilder builder, StringOffset identifierOffset) { builder.AddOffset(0, identifierOffset.Value, 0); }
    public static void AddState(FlatBufferBuilder builder, bool state) { builder.AddBool(1, state, false); }
    public static Offset<FlatArea> EndFlatArea(FlatBufferBuilder builder) {
      int o = builder.EndTable();
      return new Offset<FlatArea>(o);
    }
  };
};
