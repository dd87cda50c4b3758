using AER;
using Google.FlatBuffers;
using Pathfinding;
using System;
using UnityEngine;

namespace AER {
  public struct FlatQuest : IFlatbufferObject {
    private Table __p;
    public ByteBuffer ByteBuffer { get { return __p.bb; } }
    public static FlatQuest GetRootAsFlatQuest(ByteBuffer _bb) { return GetRootAsFlatQuest(_bb, new FlatQuest()); }
    public static FlatQuest GetRootAsFlatQuest(ByteBuffer _bb, FlatQuest obj) { return (obj.__assign(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
    public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
    public FlatQuest __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

    public string Guid { get { int o = __p.__offset(4); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
#if ENABLE_SPAN_T
    public Span<byte> GetGuidBytes() { return __p.__vector_as_span(4); }
#else
    public System.Nullable<ArraySegment<byte>> GetGuidBytes() { return __p.__vector_as_arraysegment(4); }
#endif
    public string Name { get { int o = __p.__offset(6); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
#if ENABLE_SPAN_T
    public Span<byte> GetNameBytes() { return __p.__vector_as_span(6); }
#else
    public System.Nullable<ArraySegment<byte>> GetNameBytes() { return __p.__vector_as_arraysegment(6); }
#endif
    public string Description { get { int o = __p.__offset(8); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
#if ENABLE_SPAN_T
    public Span<byte> GetDescriptionBytes() { return __p.__vector_as_span(8); }
#else
    public System.Nullable<ArraySegment<byte>> GetDescriptionBytes() { return __p.__vector_as_arraysegment(8); }
#endif
    public FlatQuestStatus Status { get { int o = __p.__offset(10); return o != 0 ? (FlatQuestStatus)__p.bb.GetSbyte(o + __p.bb_pos) : FlatQuestStatus.Undiscovered; } }

    public static Offset<FlatQuest> CreateFlatQuest(FlatBufferBuilder builder,
      StringOffset guidOffset = default(StringOffset),
      StringOffset nameOffset = default(StringOffset),
      StringOffset descriptionOffset = default(StringOffset),
      FlatQuestStatus status = FlatQuestStatus.Undiscovered) {
      builder.StartTable(4);
      FlatQuest.AddDescription(builder, descriptionOffset);
      FlatQuest.AddName(builder, nameOffset);
      FlatQuest.AddGuid(builder, guidOffset);
      FlatQuest.AddStatus(builder, status);
      return FlatQuest.EndFlatQuest(builder);
    }

    public static void StartFlatQuest(FlatBufferBuilder builder) { builder.StartTable(4); }
    public static void AddGuid(FlatBufferBuilder builder, StringOffset guidOffset) { builder.AddOffset(0, guidOffset.Value, 0); }
    public static void AddName(FlatBufferBuilder builder, StringOffset nameOffset) { builder.AddOffset(1, nameOffset.Value, 0); }
    public static void AddDescription(FlatBufferBuilder builder, StringOffset descriptionOffset) { builder.AddOffset(2, descriptionOffset.Value, 0); }
    public static void AddStatus(FlatBufferBuilder builder, FlatQuestStatus status) { builder.AddSbyte(3, (sbyte)status, 0); }
    public static Offset<FlatQuest> EndFlatQuest(FlatBufferBuilder builder) {
      int o = builder.EndTable();
      return new Offset<FlatQuest>(o);
    }
  };

  public struct FlatQuestGraphContainer : IFlatbufferObject {
    private Table __p;
    public ByteBuffer ByteBuffer { get { return __p.bb; } }
    public static FlatQuestGraphContainer GetRootAsFlatQuestGraphContainer(ByteBuffer _bb) { return GetRootAsFlatQuestGraphContainer(_bb, new FlatQuestGraphContainer()); }
    public static FlatQuestGraphContainer GetRootAsFlatQuestGraphContainer(ByteBuffer _bb, FlatQuestGraphContainer obj) { return (obj.__assign(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
    public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
    public FlatQuestGraphContainer __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

    public string Quest { get { int o = __p.__offset(4); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
#if ENABLE_SPAN_T
    public Span<byte> GetQuestBytes() { return __p.__vector_as_span(4); }
#else
    public System.Nullable<ArraySegment<byte>> GetQuestBytes() { return __p.__vector_as_arraysegment(4); }
#endif
    public int Connections(int j) { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(__p.__vector(o) + j * 4) : (int)0; }
    public int ConnectionsLength { get { int o = __p.__offset(6); return o != 0 ? __p.__vector_len(o) : 0; } }
#if ENABLE_SPAN_T
    public Span<byte> GetConnectionsBytes() { return __p.__vector_as_span(6); }
#else
    public System.Nullable<ArraySegment<byte>> GetConnectionsBytes() { return __p.__vector_as_arraysegment(6); }
#endif

    public static Offset<FlatQuestGraphContainer> CreateFlatQuestGraphContainer(FlatBufferBuilder builder,
      StringOffset questOffset = default(StringOffset),
      VectorOffset connectionsOffset = default(VectorOffset)) {
      builder.StartTable(2);
      FlatQuestGraphContainer.AddConnections(builder, connectionsOffset);
      FlatQuestGraphContainer.AddQuest(builder, questOffset);
      return FlatQuestGraphContainer.EndFlatQuestGraphContainer(builder);
    }

    public static void StartFlatQuestGraphContainer(FlatBufferBuilder builder) { builder.StartTable(2); }
    public static void AddQuest(FlatBufferBuilder builder, StringOffset questOffset) { builder.AddOffset(0, questOffset.Value, 0); }
    public static void AddConnections(FlatBufferBuilder builder, VectorOffset connectionsOffset) { builder.AddOffset(1, connectionsOffset.Value, 0); }
    public static VectorOffset CreateConnectionsVector(FlatBufferBuilder builder, int[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddInt(data[i]); return builder.EndVector(); }
    public static void StartConnectionsVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(4, numElems, 4); }
    public static Offset<FlatQuestGraphContainer> EndFlatQuestGraphContainer(FlatBufferBuilder builder) {
      int o = builder.EndTable();
      return new Offset<FlatQuestGraphContainer>(o);
    }
  };

  public struct FlatQuestGraph : IFlatbufferObject {
    private Table __p;
    public ByteBuffer ByteBuffer { get { return __p.bb; } }
    public static FlatQuestGraph GetRootAsFlatQuestGraph(ByteBuffer _bb) { return GetRootAsFlatQuestGraph(_bb, new FlatQuestGraph()); }
    public static FlatQuestGraph GetRootAsFlatQuestGraph(ByteBuffer _bb, FlatQuestGraph obj) { return (obj.__assign(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
    public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
    public FlatQuestGraph __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

    public string Name { get { int o = __p.__offset(4); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
#if ENABLE_SPAN_T
    public Span<byte> GetNameBytes() { return __p.__vector_as_span(4); }
#else
    public System.Nullable<ArraySegment<byte>> GetNameBytes() { return __p.__vector_as_arraysegment(4); }
#endif
    public int StartIndex { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
    public int CurrentIndex { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
    public FlatQuestGraphContainer? References(int j) { int o = __p.__offset(10); return o != 0 ? (FlatQuestGraphContainer?)(new AER.FlatQuestGraphContainer()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
    public int ReferencesLength { get { int o = __p.__offset(10); return o != 0 ? __p.__vector_len(o) : 0; } }

    public static Offset<FlatQuestGraph> CreateFlatQuestGraph(FlatBufferBuilder builder,
      StringOffset nameOffset = default(StringOffset),
      int startIndex = 0,
      int currentIndex = 0,
      VectorOffset referencesOffset = default(VectorOffset)) {
      builder.StartTable(4);
      FlatQuestGraph.AddReferences(builder, referencesOffset);
      FlatQuestGraph.AddCurrentIndex(builder, currentIndex);
      FlatQuestGraph.AddStartIndex(builder, startIndex);
      FlatQuestGraph.AddName(builder, nameOffset);
      return FlatQuestGraph.EndFlatQuestGraph(builder);
    }

    public static void StartFlatQuestGraph(FlatBufferBuilder builder) { builder.StartTable(4); }
    public static void AddName(FlatBufferBuilder builder, StringOffset nameOffset) { builder.AddOffset(0, nameOffset.Value, 0); }
    public static void AddStartIndex(FlatBufferBuilder builder, int startIndex) { builder.AddInt(1, startIndex, 0); }
    public static void AddCurrentIndex(FlatBufferBuilder builder, int currentIndex) { builder.AddInt(2, currentIndex, 0); }
    public static void AddReferences(FlatBufferBuilder builder, VectorOffset referencesOffset) { builder.AddOffset(3, referencesOffset.Value, 0); }
    public static VectorOffset CreateReferencesVector(FlatBufferBuilder builder, Offset<FlatQuestGraphContainer>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
    public static void StartReferencesVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(4, numElems, 4); }
    public static Offset<FlatQuestGraph> EndFlatQuestGraph(FlatBufferBuilder builder) {
      int o = builder.EndTable();
      return new Offset<FlatQuestGraph>(o);
    }
  };

  public struct FlatGameSave : IFlatbufferObject {
    private Table __p;
    public ByteBuffer ByteBuffer { get { return __p.bb; } }
    public static FlatGameSave GetRootAsFlatGameSave(ByteBuffer _bb) { return GetRootAsFlatGameSave(_bb, new FlatGameSave()); }
    public static FlatGameSave GetRootAsFlatGameSave(ByteBuffer _bb, FlatGameSave obj) { return (obj.__assign(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
    public static bool FlatGameSaveBufferHasIdentifier(ByteBuffer _bb) { return Table.__has_identifier(_bb, "FKAS"); }
    public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
    public FlatGameSave __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

    public FlatDate? Date { get { int o = __p.__offset(4); return o != 0 ? (FlatDate?)(new AER.FlatDate()).__assign(o + __p.bb_pos, __p.bb) : null; } }
    public FlatGameState? GameState { get { int o = __p.__offset(6); return o != 0 ? (FlatGameState?)(new AER.FlatGameState()).__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
    public FlatPlayerState? PlayerState { get { int o = __p.__offset(8); return o != 0 ? (FlatPlayerState?)(new AER.FlatPlayerState()).__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
    public FlatQuest? Quests(int j) { int o = __p.__offset(10); return o != 0 ? (FlatQuest?)(new AER.FlatQuest()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
    public int QuestsLength { get { int o = __p.__offset(10); return o != 0 ? __p.__vector_len(o) : 0; } }
    public FlatQuestGraph? Graphs(int j) { int o = __p.__offset(12); return o != 0 ? (FlatQuestGraph?)(new AER.FlatQuestGraph()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
    public int GraphsLength { get { int o = __p.__offset(12); return o != 0 ? __p.__vector_len(o) : 0; } }
    public FlatArea? Areas(int j) { int o = __p.__offset(14); return o != 0 ? (FlatArea?)(new AER.FlatArea()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
    public int AreasLength { get { int o = __p.__offset(14); return o != 0 ? __p.__vector_len(o) : 0; } }

    public static void StartFlatGameSave(FlatBufferBuilder builder) { builder.StartTable(6); }
    public static void AddDate(FlatBufferBuilder builder, Offset<AER.FlatDate> dateOffset) { builder.AddStruct(0, dateOffset.Value, 0); }
    public static void AddGameState(FlatBufferBuilder builder, Offset<AER.FlatGameState> gameStateOffset) { builder.AddOffset(1, gameStateOffset.Value, 0); }
    public static void AddPlayerState(FlatBufferBuilder builder, Offset<AER.FlatPlayerState> playerStateOffset) { builder.AddOffset(2, playerStateOffset.Value, 0); }
    public static void AddQuests(FlatBufferBuilder builder, VectorOffset questsOffset) { builder.AddOffset(3, questsOffset.Value, 0); }
    public static VectorOffset CreateQuestsVector(FlatBufferBuilder builder, Offset<AER.FlatQuest>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
    public static void StartQuestsVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(4, numElems, 4); }
    public static void AddGraphs(FlatBufferBuilder builder, VectorOffset graphsOffset) { builder.AddOffset(4, graphsOffset.Value, 0); }
    public static VectorOffset CreateGraphsVector(FlatBufferBuilder builder, Offset<AER.FlatQuestGraph>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
    public static void StartGraphsVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(4, numElems, 4); }
    public static void AddAreas(FlatBufferBuilder builder, VectorOffset areasOffset) { builder.AddOffset(5, areasOffset.Value, 0); }
    public static VectorOffset CreateAreasVector(FlatBufferBuilder builder, Offset<AER.FlatArea>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
    public static void StartAreasVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(4, numElems, 4); }
    public static Offset<FlatGameSave> EndFlatGameSave(FlatBufferBuilder builder) {
      int o = builder.EndTable();
      return new Offset<FlatGameSave>(o);
    }
    public static void FinishFlatGameSaveBuffer(FlatBufferBuilder builder, Offset<FlatGameSave> offset) { builder.Finish(offset.Value, "FKAS"); }
  };
};
