using Google.FlatBuffers;
using System;

namespace AER {
  public struct FlatDate : IFlatbufferObject {
    private Struct __p;
    public ByteBuffer ByteBuffer { get { return __p.bb; } }
    public void __init(int _i, ByteBuffer _bb) { __p = new Struct(_i, _bb); }
    public FlatDate __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

    public long Ticks { get { return __p.bb.GetLong(__p.bb_pos + 0); } }

    public static Offset<AER.FlatDate> CreateFlatDate(FlatBufferBuilder builder, long Ticks) {
      // Aligns to 8 bytes with room for the long, so Ticks is read at the struct's own position.
      builder.Prep(8, 8);
      builder.PutLong(Ticks);
      return new Offset<AER.FlatDate>(builder.Offset);
    }
  };
};
