using Google.FlatBuffers;
using System;

namespace AER {
  public struct FlatResolution : IFlatbufferObject {
    private Struct __p;
    public ByteBuffer ByteBuffer { get { return __p.bb; } }
    public void __init(int _i, ByteBuffer _bb) { __p = new Struct(_i, _bb); }
    public FlatResolution __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

    public int Height { get { return __p.bb.GetInt(__p.bb_pos + 0); } }
    public int Width { get { return __p.bb.GetInt(__p.bb_pos + 4); } }

    /// <summary>
    /// Height sits at offset 0 and Width at 4. The builder writes backwards, so Width is put first.
    /// </summary>
    public static Offset<AER.FlatResolution> CreateFlatResolution(FlatBufferBuilder builder, int Height, int Width) {
      builder.Prep(4, 8);
      builder.PutInt(Width);
      builder.PutInt(Height);
      return new Offset<AER.FlatResolution>(builder.Offset);
    }
  };
};
