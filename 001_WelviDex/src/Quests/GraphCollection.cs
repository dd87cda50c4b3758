/*
 * Converts quest graphs between this sorted list, keyed by graph name, and the FlatBuffers game
 * save. The constructor rebuilds each graph from the save's Graphs vector, copying every
 * container's quest name and connection list plus the start and current indices. Save writes the
 * graphs back as nested tables and returns the vector offset for the caller to attach to the save
 * table.
 */
namespace Quests
{
    using System;
    using System.Collections.Generic;
    using Google.FlatBuffers;
    using UnityEngine;

    [Serializable]
    public class GraphCollection : SerializableSortedList<string, QuestGraph>, IFlatSavable<GraphCollection>
    {
        public GraphCollection() : base() {}

        public GraphCollection(AER.FlatGameSave save)
        {
            for (int i = 0; i < save.GraphsLength; i++)
            {
                var nullableFlatGraph = save.Graphs(i);
                if (nullableFlatGraph == null)
                {
                    return;
                }

                var flatGraph = nullableFlatGraph.Value;
                // Capacity only; containers are appended in save order.
                var graphContainers = new List<QuestGraphContainer>(flatGraph.ReferencesLength);

                for (int j = 0; j < flatGraph.ReferencesLength; j++)
                {
                    var nullableFlatContainer = flatGraph.References(j);
                    if (nullableFlatContainer == null)
                    {
                        // A null container is left out, so the list can be shorter than
                        // ReferencesLength.
                        continue;
                    }

                    var flatContainer = nullableFlatContainer.Value;
                    var count = flatContainer.ConnectionsLength;
                    var connections = new List<int>(count);
                    // Connections are copied one at a time because the generated accessor reads
                    // one element per index.
                    for(int k = 0; k < count; k++)
                    {
                        connections.Add(flatContainer.Connections(k));
                    }

                    graphContainers.Add(new QuestGraphContainer(flatContainer.Quest, connections));
                }

                var graph = new QuestGraph(flatGraph.Name, graphContainers, flatGraph.StartIndex, flatGraph.CurrentIndex);
                // Keyed by the graph name stored in the save.
                Add(graph.Name, graph);
            }
        }

        /// <summary>
        /// Reads save.QuestData.GraphCollection rather than this instance, and writes one table per
        /// graph in enumeration order.
        /// </summary>
        public Google.FlatBuffers.VectorOffset Save(FlatBufferBuilder builder, Save save)
        {
            var offsetArr = new Offset<AER.FlatQuestGraph>[save.QuestData.GraphCollection.Count];
            int i = 0;
            foreach (var kvp in save.QuestData.GraphCollection)
            {
                var graph = kvp.Value;
                
                // FlatBuffers can't create strings or vectors while a table is open, so the name,
                // the quest strings and the connection vectors are all built before the matching
                // Start call.
                var nameOffset = builder.CreateString(graph.Name);
                var containerOffsetArr = new Google.FlatBuffers.Offset<AER.FlatQuestGraphContainer>[graph.References.Count];
                for (int j = 0; j < graph.References.Count; j++)
                {
                    var container = graph.References[j];
                    var questOffset = builder.CreateString(container.Quest);

                    var connectionsArr = container.Connections.ToArray();
                    var connectionsVectorOffset = AER.FlatQuestGraphContainer.CreateConnectionsVector(builder,
                        connectionsArr);

                    AER.FlatQuestGraphContainer.StartFlatQuestGraphContainer(builder);
                    AER.FlatQuestGraphContainer.AddQuest(builder, questOffset);
                    AER.FlatQuestGraphContainer.AddConnections(builder, connectionsVectorOffset);
                    var containerOffset = AER.FlatQuestGraphContainer.EndFlatQuestGraphContainer(builder);

                    containerOffsetArr[j] = containerOffset;
                }

                // The references vector must be finished before StartFlatQuestGraph for the same
                // reason.
                var referencesOffset = AER.FlatQuestGraph.CreateReferencesVector(builder, containerOffsetArr);

                AER.FlatQuestGraph.StartFlatQuestGraph(builder);
                AER.FlatQuestGraph.AddName(builder, nameOffset);
                AER.FlatQuestGraph.AddCurrentIndex(builder, graph.CurrentIndex);
                AER.FlatQuestGraph.AddStartIndex(builder, graph.StartIndex);
                AER.FlatQuestGraph.AddReferences(builder, referencesOffset);
                // i counts filled slots; offsetArr was sized from Count, so the enumeration must
                // yield exactly that many entries.
                offsetArr[i++] = AER.FlatQuestGraph.EndFlatQuestGraph(builder);
            }

            return AER.FlatGameSave.CreateGraphsVector(builder, offsetArr);
        }
    }
}
