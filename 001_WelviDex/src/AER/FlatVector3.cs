using Google.FlatBuffers;
using System;

namespace AER {
  public struct FlatVector3 : IFlatbufferObject {
    private Struct __p;
    public ByteBuffer ByteBuffer { get { return __p.bb; } }
    public void __init(int _i, ByteBuffer _bb) { __p = new Struct(_i, _bb); }
    public FlatVector3 __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

    public float X { get { return __p.bb.GetFloat(__p.bb_pos + 0); } }
    public float Y { get { return __p.bb.GetFloat(__p.bb_pos + 4); } }
    public float Z { get { return __p.bb.GetFloat(__p.bb_pos + 8); } }

    public static Offset<AER.FlatVector3> CreateFlatVector3(FlatBufferBuilder builder, float X, float Y, float Z) {
      // Twelve bytes aligned to 4. Fields go in reverse with Z first, so X lands at offset 0 where
      // the X getter reads it.
      builder.Prep(4, 12);
      builder.PutFloat(Z);
      builder.PutFloat(Y);
      builder.PutFloat(X);
      return new Offset<AER.FlatVector3>(builder.Offset);
    }
  };
};
