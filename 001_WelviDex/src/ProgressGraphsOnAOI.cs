/*
 * Advances named quest graphs by one step whenever the linked AreaOfInfluence raises its exit
 * event: Start hooks UpdateGraphs to that event, OnDestroy unhooks it, and each exit runs every
 * configured graph name through ContinueGraph.
 */
using System;
using System.Linq;
using Quests;
using UnityEngine;

public class ProgressGraphsOnAOI : MonoBehaviour
{

    [SerializeField]
    AreaOfInfluence aoi;
    [SerializeField]
    string[] graphs;

    private void Start()
    {
        if(aoi != null)
        {
            aoi.OnExitedAOI += UpdateGraphs;
        }
    }

    private void OnDestroy()
    {
        if(aoi != null)
        {
            aoi.OnExitedAOI -= UpdateGraphs;
        }
    }

    void UpdateGraphs()
    {
        foreach (var graph in graphs)
        {
            ContinueGraph(graph);
        }
    }

    /// <summary>
    /// Moves on only in a narrow case: the graph exists, has more than one container, its current
    /// quest is Ongoing and the current container links to exactly one other. A branching or final
    /// container, or any failed lookup, leaves the graph as it is.
    /// </summary>
    private void ContinueGraph(string name)
    {
        QuestGraph graph;
        if ((!QuestManager.GetGraph(name, out graph)))
        {
            return;
        }

        if (graph.References.Count <= 1)
        {
            return;
        }

        QuestGraphContainer currentContainer;
        if(!graph.GetCurrentContainer(out currentContainer))
        {
            return;
        }

        Quest currentQuest;
        if(!QuestManager.GetQuest(currentContainer.Quest, out currentQuest))
        {
            return;
        }
         
        if(currentQuest.CurrentStatus == Quest.QuestStatus.Ongoing && currentContainer.Connections.Count == 1)
        {
            QuestGraphContainer child;
            if(!graph.GetContainerFromIndex(currentContainer.Connections[0], out child))
            {
                return;
            }

            Quest childQuest;
            if (QuestManager.GetQuest(child.Quest, out childQuest))
            {
                // Continue is given the graph name and the connected quest's name, not a container
                // index.
                QuestManager.Continue(name, childQuest.Name);
            }


        }
    }
}
