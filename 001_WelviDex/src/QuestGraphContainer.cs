/*
 * Holds one node of a quest graph: the quest's name and the graph indices it leads to. The graph
 * and the quest manager read these nodes by index.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class QuestGraphContainer : IDeepCopyable<QuestGraphContainer>
{
	public QuestGraphContainer (string quest, List<int> connections)
	{
		this.quest = quest;
		this.connections = connections;
	}

	#region Variables

	/*
	 * serialized
	 */

	public List<int> Connections { get { return connections; } }

	[SerializeField]
	private string
		quest;

	public string Quest { get { return quest; } set { quest = value; } }

	[SerializeField]
	private List<int>
		connections;

	/// <summary>
	/// A node with no outgoing indices ends its graph, so QuestGraph.Continue has nowhere to move
	/// from it.
	/// </summary>
	public bool IsEndNode { get { return Connections.Count == 0; } }

	#endregion

	#region Public methods

	public QuestGraphContainer DeepCopy ()
	{
		var copy = new QuestGraphContainer (quest, connections);
		return copy;
	}

	#endregion
}
