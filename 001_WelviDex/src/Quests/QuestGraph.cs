/*
 * Stores a quest graph as a flat list of nodes, plus a start index and a progress index into that
 * list. Nodes point to each other by list position, so reordering References changes every
 * connection. The progress index stays at -1 until the first Continue call, and until then reads
 * fall back to the start index. QuestManager checks which child to follow, and this class only
 * moves the index and looks nodes up with a bounds check. A deep copy is taken of the loaded
 * graphs before they are used as runtime state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Quests
{
	[Serializable]
	public class QuestGraph : IDeepCopyable<QuestGraph>
	{
		public QuestGraph ()
		{
		}

		public QuestGraph (string name)
		{
			this.name = name;
		}

		public QuestGraph (string name, List<QuestGraphContainer> references, int startIndex, int currentIndex) : this (name)
		{
			this.references = references;
			this.startIndex = startIndex;
			this.currentIndex = currentIndex;
		}

		#region Variables

		public List<QuestGraphContainer> References { get { return references; } }

		/*
	 * serialized
	 */
		[SerializeField]
		private string
			name = string.Empty;

		public string Name {
			get { return name; }
			set { name = value; }
		}

		[SerializeField]
		private int
			startIndex = -1;

		public int StartIndex {
			get { return startIndex; }
			set { startIndex = value; }
		}

		[SerializeField]
		private int
			currentIndex = -1;

		/// <summary>
		/// A stored -1 means the graph has not moved yet, so the start node counts as current. For
		/// example, with currentIndex -1 and startIndex 2 this returns 2.
		/// </summary>
		public int CurrentIndex { get { return currentIndex < 0 ? StartIndex : currentIndex; } }

		[SerializeField]
		private List<QuestGraphContainer>
			references =
				new List<QuestGraphContainer>();

		#endregion

		#region Public methods

		public QuestGraph DeepCopy ()
		{
			var copy = new QuestGraph (name);
			copy.references = new List<QuestGraphContainer> (References.Count);

			for (int i = 0; i < References.Count; i++) {
				copy.references.Add (References [i].DeepCopy ());
			}

			copy.startIndex = StartIndex;
			// Copies the resolved value, so a graph still at -1 produces a copy whose currentIndex
			// equals its start index.
			copy.currentIndex = CurrentIndex;
			return copy;
		}

		/// <summary>
		/// localIndex is a position in the current node's Connections list, not a graph index. For
		/// example, if the current node has Connections [4, 7], passing 1 moves the graph to node
		/// 7. If the current index is out of range, nothing changes.
		/// </summary>
		public void Continue (int localIndex)
		{
			if (!IsContainerIndexValid (CurrentIndex)) {
				return;
			}
			QuestGraphContainer container = References [CurrentIndex];
			currentIndex = container.Connections [localIndex];
		}

		private bool IsContainerIndexValid (int index)
		{
			// Valid indices run from 0 to Count - 1, which rules out the -1 that means "not set".
			return (index < References.Count) && !(index < 0);
		}

		/// <summary>
		/// Returns false and a null container for any out-of-range index, so callers can branch
		/// without catching exceptions.
		/// </summary>
		public bool GetContainerFromIndex (int index, out QuestGraphContainer container)
		{
			if (!IsContainerIndexValid (index)) {
				container = null;
				return false;
			}
			container = References [index];
			return true;
		}

		public bool GetCurrentContainer (out QuestGraphContainer container)
		{
			return GetContainerFromIndex (CurrentIndex, out container);
		}

		/// <summary>
		/// Looks up the quests through QuestManager by the node names, so it needs the manager's
		/// data loaded.
		/// </summary>
		public override string ToString ()
		{
			var bob = new System.Text.StringBuilder ();

			QuestGraphContainer start;
			GetContainerFromIndex (StartIndex, out start);
			Quest startQuest;
			QuestManager.GetQuest (start.Quest, out startQuest);

			QuestGraphContainer current;
			GetContainerFromIndex (CurrentIndex, out current);
			Quest currentQuest;
			QuestManager.GetQuest (current.Quest, out currentQuest);

			bool on = QuestManager.IsOn (Name, currentQuest.Name);

			bob.AppendLine (string.Format ("{0} has {1} references. Start quest is {2}, current quest is [{3}] {4}",
				Name, References.Count, startQuest.Name, on, currentQuest.Name));
			return bob.ToString ();
		}

		#endregion
	}
}
