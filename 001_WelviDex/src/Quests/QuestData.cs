/*
 * Holds quest state as a ScriptableObject with two collections, quests by name and quest graphs by
 * name. The static Create methods and the Empty property make new instances, and Merge folds
 * another instance's collections into these. The copy methods either share or duplicate the
 * collections. IsQuest answers status questions from this instance's own quests, while ToString
 * resolves graph quests through QuestManager.
 */
namespace Quests
{
    using System.Text;
    using System;
    using System.Xml.Serialization;
    using UnityEngine;

    [Serializable]
    public class QuestData : ScriptableObject, IDeepCopyable<QuestData>, IShallowCopyable<QuestData>
    {
        #region Private Fields

        [SerializeField]
        private GraphCollection graphCollection;

        [SerializeField]
        private QuestCollection questCollection;

        #endregion

        #region Public Properties

        /// <summary>
        /// Not a cached value: every read creates a new instance.
        /// </summary>
        public static QuestData Empty { get { return ScriptableObject.CreateInstance<QuestData>(); } }

        public QuestCollection QuestCollection { get { return questCollection; } set { questCollection = value; } }

        public GraphCollection GraphCollection { get { return graphCollection; } set { graphCollection = value; } }

        #endregion

        public QuestData() {}

        #region Static Methods

        public static QuestData Create()
        {
            return CreateInstance<QuestData>();
        }

        public static QuestData Create(QuestCollection quests, GraphCollection graphs)
        {
            var instance = Create();
            // Stores the given collections themselves, not copies.
            instance.questCollection = quests;
            instance.graphCollection = graphs;
            return instance;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Delegates to each collection's own Merge; this instance's collections must not be null.
        /// </summary>
        public void Merge(QuestData toMerge)
        {
            this.QuestCollection.Merge(toMerge.QuestCollection);
            this.GraphCollection.Merge(toMerge.GraphCollection);
        }

        /// <summary>
        /// The copy shares both collection objects, so changes to quests or graphs through either
        /// instance show in both.
        /// </summary>
        public QuestData ShallowCopy()
        {
            var n = Empty;
            n.QuestCollection = this.QuestCollection;
            n.GraphCollection = this.GraphCollection;

            return n;
        }

        /// <summary>
        /// Builds new collections with copied entries under the same keys; Quest.DeepCopy goes
        /// through the parameterless constructor, so each copied quest gets a new GUID while
        /// keeping its name, description and status.
        /// </summary>
        public QuestData DeepCopy()
        {
            var n = Empty;
            n.QuestCollection = new QuestCollection();
            n.GraphCollection = new GraphCollection();

            foreach (var kvp in this.QuestCollection)
            {
                n.QuestCollection.Add(kvp.Key, kvp.Value.DeepCopy());
            }

            foreach (var kvp in this.GraphCollection)
            {
                n.GraphCollection.Add(kvp.Key, kvp.Value.DeepCopy());
            }

            return n;
        }

        /// <summary>
        /// Debug function.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendLine();
            sb.AppendLine("==============");
            sb.AppendLine(string.Format("QuestData contains {0} quests and {1} graphs.", QuestCollection.Count, GraphCollection.Count));

            sb.AppendLine("   >> Quests: ");
            foreach (var kvp in QuestCollection)
            {
                sb.AppendLine(string.Format("{0, -50} | {1, -30}", kvp.Value.Name, kvp.Value.CurrentStatus));
            }

            sb.AppendLine("   >> Graphs: ");
            foreach (var graphsKvp in GraphCollection)
            {
                var graph = graphsKvp.Value;

                // Start and current quests are resolved through QuestManager.GetQuest rather than
                // this instance's GetQuest.
                QuestGraphContainer start;
                graph.GetContainerFromIndex(graph.StartIndex, out start);
                Quest q;
                QuestManager.GetQuest(start.Quest, out q);

                QuestGraphContainer current;
                graph.GetContainerFromIndex(graph.CurrentIndex, out current);
                Quest qq;
                QuestManager.GetQuest(current.Quest, out qq);

                sb.AppendLine(graph.Name + " has " + graph.References.Count + " quest references.");

                sb.AppendLine(string.Format("{0, -50} | {1}", "Start Quest: ", q.Name));
                sb.AppendLine(string.Format("{0, -50} | {1}", "Current Quest: ", qq.Name));
            }

            sb.AppendLine("==============");
            return sb.ToString();
        }

        /// <summary>
        /// Returns true if the quest is found and has the given status; else returns false.
        /// </summary>
        /// <param name="quest"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public bool IsQuest(string quest, Quest.QuestStatus status)
        {
            Quest q;
            // A missing quest gives false for every status, so a false result doesn't tell a
            // missing quest apart from one with another status.
            if (GetQuest(quest, out q))
            {
                return q.CurrentStatus == status;
            }

            return false;
        }

        #endregion
        
        #region Private Methods

        /// <summary>
        /// Returns true and the quest if found; else returns false.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="quest"></param>
        /// <returns></returns>
        bool GetQuest(string name, out Quest quest)
        {
            quest = null;
            // An empty name returns false before the collection is touched.
            if (name == string.Empty) {
                return false;
            }

            // quest stays null on every path that returns false.
            if (this.QuestCollection.ContainsKey(name))
            {
                quest = this.QuestCollection[name];
                return true;
            }

            return false;
        }

        #endregion

    }

}
