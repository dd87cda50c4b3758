using Google.FlatBuffers;
using System;

namespace AER {
  public struct FlatQuaternion : IFlatbufferObject {
    private Struct __p;
    public ByteBuffer ByteBuffer { get { return __p.bb; } }
    public void __init(int _i, ByteBuffer _bb) { __p = new Struct(_i, _bb); }
    public FlatQuaternion __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

    public float X { get { return __p.bb.GetFloat(__p.bb_pos + 0); } }
    public float Y { get { return __p.bb.GetFloat(__p.bb_pos + 4); } }
    public float Z { get { return __p.bb.GetFloat(__p.bb_pos + 8); } }
    public float W { get { return __p.bb.GetFloat(__p.bb_pos + 12); } }

    public static Offset<AER.FlatQuaternion> CreateFlatQuaternion(FlatBufferBuilder builder, float X, float Y, float Z, float W) {
      // The builder writes back to front, so W goes in first and X ends up at offset 0, matching
      // the getters' offsets 0, 4, 8 and 12.
      builder.Prep(4, 16);
      builder.PutFloat(W);
      builder.PutFloat(Z);
      builder.PutFloat(Y);
      builder.PutFloat(X);
      return new Offset<AER.FlatQuaternion>(builder.Offset);
    }
  };
};
