/*
 * Converts quests between this sorted list, keyed by quest name, and the FlatBuffers game save.
 * The constructor reads each stored quest's name, description and status, and Save writes them
 * back as FlatQuest tables.
 */
namespace Quests
{
    using System;
    using Google.FlatBuffers;

    [Serializable]
    public class QuestCollection : SerializableSortedList<string, Quest>, IFlatSavable<QuestCollection>
    {
        public QuestCollection() : base() { }

        public QuestCollection(AER.FlatGameSave save)
        {
            for (int i = 0; i < save.QuestsLength; i++)
            {
                var nullableQuest = save.Quests(i);
                // A null entry is skipped, and reading continues with the next one.
                if (nullableQuest == null) { continue; }

                var flatQuest = nullableQuest.Value;
                // The parameterless Quest constructor sets a fresh GUID, so only the name,
                // description and status come from the save; the status is converted by its
                // numeric value.
                var quest = new Quest()
                {
                    Name = flatQuest.Name,
                    Description = flatQuest.Description,
                    CurrentStatus = (Quest.QuestStatus) flatQuest.Status
                };

                Add(flatQuest.Name, quest);
            }
        }

        public Google.FlatBuffers.VectorOffset Save(FlatBufferBuilder builder, Save save)
        {
            var offsetArr = new Offset<AER.FlatQuest>[save.QuestData.QuestCollection.Count];
            int i = 0;
            foreach (var kvp in save.QuestData.QuestCollection)
            {
                var quest = kvp.Value;

                // Strings are created before StartFlatQuest because FlatBuffers can't build them
                // while a table is open.
                var nameOffset = builder.CreateString(quest.Name);
                var descriptionOffset = builder.CreateString(quest.Description);

                AER.FlatQuest.StartFlatQuest(builder);
                AER.FlatQuest.AddName(builder, nameOffset);
                AER.FlatQuest.AddDescription(builder, descriptionOffset);
                AER.FlatQuest.AddStatus(builder, (AER.FlatQuestStatus)quest.CurrentStatus);
                offsetArr[i++] = AER.FlatQuest.EndFlatQuest(builder);
            }

            return AER.FlatGameSave.CreateQuestsVector(builder, offsetArr);
        }
    }
}
