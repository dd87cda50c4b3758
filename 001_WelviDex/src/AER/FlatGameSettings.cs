using Google.FlatBuffers;
using System;

namespace AER {
  /// <summary>
  /// Root table of a settings buffer. A field absent from the buffer reads as false, 0 or null. The
  /// builder skips values equal to their defaults, so a setting stored as false or 0 reads back the
  /// same way.
  /// </summary>
  public struct FlatGameSettings : IFlatbufferObject {
    private Table __p;
    public ByteBuffer ByteBuffer { get { return __p.bb; } }
    public static FlatGameSettings GetRootAsFlatGameSettings(ByteBuffer _bb) { return GetRootAsFlatGameSettings(_bb, new FlatGameSettings()); }
    /// <summary>
    /// The four bytes at Position hold the root table's offset relative to Position. A buffer whose
    /// Position differs from where it was finished reads the wrong table.
    /// </summary>
    public static FlatGameSettings GetRootAsFlatGameSettings(ByteBuffer _bb, FlatGameSettings obj) { return (obj.__assign(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
    /// <summary>
    /// Checks the four-character file identifier that FinishFlatGameSettingsBuffer writes. Buffers
    /// finished without it fail this check.
    /// </summary>
    public static bool FlatGameSettingsBufferHasIdentifier(ByteBuffer _bb) { return Table.__has_identifier(_bb, "FKGS"); }
    public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
    public FlatGameSettings __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

    /// <summary>
    /// Offsets run 4 + 2 × slot: Resolution is slot 0 at offset 4, and Compass is slot 20 at offset
    /// 44.
    /// </summary>
    public FlatResolution? Resolution { get { int o = __p.__offset(4); return o != 0 ? (FlatResolution?)(new AER.FlatResolution()).__assign(o + __p.bb_pos, __p.bb) : null; } }
    public bool Fullscreen { get { int o = __p.__offset(6); return o != 0 ? 0!=__p.bb.Get(o + __p.bb_pos) : (bool)false; } }
    public bool VSync { get { int o = __p.__offset(8); return o != 0 ? 0!=__p.bb.Get(o + __p.bb_pos) : (bool)false; } }
    public bool Ssao { get { int o = __p.__offset(10); return o != 0 ? 0!=__p.bb.Get(o + __p.bb_pos) : (bool)false; } }
    public bool Dof { get { int o = __p.__offset(12); return o != 0 ? 0!=__p.bb.Get(o + __p.bb_pos) : (bool)false; } }
    public bool Antialiasing { get { int o = __p.__offset(14); return o != 0 ? 0!=__p.bb.Get(o + __p.bb_pos) : (bool)false; } }
    /// <summary>
    /// ShadowQuality is a plain int, and no range is enforced here.
    /// </summary>
    public int ShadowQuality { get { int o = __p.__offset(16); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
    public float ShadowDistance { get { int o = __p.__offset(18); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
    public float Master { get { int o = __p.__offset(20); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
    public float Music { get { int o = __p.__offset(22); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
    public float Effects { get { int o = __p.__offset(24); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
    public string Language { get { int o = __p.__offset(26); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
    public System.Nullable<ArraySegment<byte>> GetLanguageBytes() { return __p.__vector_as_arraysegment(26); }
    public bool InvertY { get { int o = __p.__offset(28); return o != 0 ? 0!=__p.bb.Get(o + __p.bb_pos) : (bool)false; } }
    public bool InvertX { get { int o = __p.__offset(30); return o != 0 ? 0!=__p.bb.Get(o + __p.bb_pos) : (bool)false; } }
    public bool BirdInvertY { get { int o = __p.__offset(32); return o != 0 ? 0!=__p.bb.Get(o + __p.bb_pos) : (bool)false; } }
    public float AirHoriSensitivity { get { int o = __p.__offset(34); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
    public float AirVertSensitivity { get { int o = __p.__offset(36); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
    public float GroundHoriSensitivity { get { int o = __p.__offset(38); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
    public float GroundVertSensitivity { get { int o = __p.__offset(40); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0.0f; } }
    public bool ZTilt { get { int o = __p.__offset(42); return o != 0 ? 0!=__p.bb.Get(o + __p.bb_pos) : (bool)false; } }
    public bool Compass { get { int o = __p.__offset(44); return o != 0 ? 0!=__p.bb.Get(o + __p.bb_pos) : (bool)false; } }

    /// <summary>
    /// There are 21 slots, 0 to 20. A new field needs this count raised along with its Add method
    /// and its getter offset.
    /// </summary>
    public static void StartFlatGameSettings(FlatBufferBuilder builder) { builder.StartTable(21); }
    /// <summary>
    /// Create the resolution struct just before this call, between Start and End, because structs
    /// are stored inline in the table.
    /// </summary>
    public static void AddResolution(FlatBufferBuilder builder, Offset<AER.FlatResolution> resolutionOffset) { builder.AddStruct(0, resolutionOffset.Value, 0); }
    public static void AddFullscreen(FlatBufferBuilder builder, bool fullscreen) { builder.AddBool(1, fullscreen, false); }
    public static void AddVSync(FlatBufferBuilder builder, bool vSync) { builder.AddBool(2, vSync, false); }
    public static void AddSsao(FlatBufferBuilder builder, bool ssao) { builder.AddBool(3, ssao, false); }
    public static void AddDof(FlatBufferBuilder builder, bool dof) { builder.AddBool(4, dof, false); }
    public static void AddAntialiasing(FlatBufferBuilder builder, bool antialiasing) { builder.AddBool(5, antialiasing, false); }
    public static void AddShadowQuality(FlatBufferBuilder builder, int shadowQuality) { builder.AddInt(6, shadowQuality, 0); }
    public static void AddShadowDistance(FlatBufferBuilder builder, float shadowDistance) { builder.AddFloat(7, shadowDistance, 0.0f); }
    public static void AddMaster(FlatBufferBuilder builder, float master) { builder.AddFloat(8, master, 0.0f); }
    public static void AddMusic(FlatBufferBuilder builder, float music) { builder.AddFloat(9, music, 0.0f); }
    public static void AddEffects(FlatBufferBuilder builder, float effects) { builder.AddFloat(10, effects, 0.0f); }
    /// <summary>
    /// Create the language string before StartFlatGameSettings.
    /// </summary>
    public static void AddLanguage(FlatBufferBuilder builder, StringOffset languageOffset) { builder.AddOffset(11, languageOffset.Value, 0); }
    public static void AddInvertY(FlatBufferBuilder builder, bool invertY) { builder.AddBool(12, invertY, false); }
    public static void AddInvertX(FlatBufferBuilder builder, bool invertX) { builder.AddBool(13, invertX, false); }
    public static void AddBirdInvertY(FlatBufferBuilder builder, bool birdInvertY) { builder.AddBool(14, birdInvertY, false); }
    public static void AddAirHoriSensitivity(FlatBufferBuilder builder, float airHoriSensitivity) { builder.AddFloat(15, airHoriSensitivity, 0.0f); }
    public static void AddAirVertSensitivity(FlatBufferBuilder builder, float airVertSensitivity) { builder.AddFloat(16, airVertSensitivity, 0.0f); }
    public static void AddGroundHoriSensitivity(FlatBufferBuilder builder, float groundHoriSensitivity) { builder.AddFloat(17, groundHoriSensitivity, 0.0f); }
    public static void AddGroundVertSensitivity(FlatBufferBuilder builder, float groundVertSensitivity) { builder.AddFloat(18, groundVertSensitivity, 0.0f); }
    public static void AddZTilt(FlatBufferBuilder builder, bool zTilt) { builder.AddBool(19, zTilt, false); }
    public static void AddCompass(FlatBufferBuilder builder, bool compass) { builder.AddBool(20, compass, false); }
    public static Offset<FlatGameSettings> EndFlatGameSettings(FlatBufferBuilder builder) {
      int o = builder.EndTable();
      return new Offset<FlatGameSettings>(o);
    }
    /// <summary>
    /// Writes the root offset and the identifier; GetRootAsFlatGameSettings reads the buffer from
    /// this point.
    /// </summary>
    public static void FinishFlatGameSettingsBuffer(FlatBufferBuilder builder, Offset<FlatGameSettings> offset) { builder.Finish(offset.Value, "FKGS"); }
  };
};
