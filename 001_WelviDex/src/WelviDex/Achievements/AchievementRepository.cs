/*
 * Registry of the game's twenty achievements, keyed by API name, each with an index from 1 to 20
 * and a slot from a delegate array. Lookups by name go through the dictionary (the indexer,
 * TryGetAchievement(string) and GetAchievementId). Lookups by index use a linear scan in
 * TryGetAchievement(int). Enumeration and the Achievements snapshot walk the dictionary values.
 * The contents are fixed after construction because AddAchievement is private.
 */
using System.Collections.Generic;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;

namespace WelviDex.Achievements
{
    public sealed class AchievementRepository : IEnumerable<Achievement>
    {
        /// <summary>
        /// The string values are the API names the dictionary and handlers use. Some differ from
        /// the constant names: ATTUNED_WITH_SPIRITS holds TALK_TO_SPIRIT_ANIMALS and CARTOGRAPHER
        /// holds COMPLETED_MAP.
        /// </summary>
        public const string INTRO_FINISHED = "INTRO_FINISHED";
        public const string WEST_FINISHED = "WEST_FINISHED";
        public const string EAST_FINISHED = "EAST_FINISHED";
        public const string NORTH_FINISHED = "NORTH_FINISHED";
        public const string GAME_FINISHED = "GAME_FINISHED";
        public const string ATTUNED_WITH_SPIRITS = "TALK_TO_SPIRIT_ANIMALS";
        public const string CARTOGRAPHER = "COMPLETED_MAP";
        public const string LAMBABY_LOVE = "LAMBABY_LOVE";
        public const string FOUND_ERIN = "FOUND_ERIN";
        public const string FOUND_MAMBA = "FOUND_MAMBA";
        public const string FOUND_CRAB_ISLAND = "FOUND_CRAB_ISLAND";
        public const string FOUND_BIG_SKELETON = "FOUND_BIG_SKELETON";
        public const string FOUND_RIFT_CAVE = "FOUND_RIFT_CAVE";
        public const string FOUND_BATTLEFIELD = "FOUND_BATTLEFIELD";
        public const string FOUND_STONE_MAP = "FOUND_STONE_MAP";
        public const string FOUND_BIRDSHRINE = "FOUND_BIRDSHRINE";
        public const string FOUND_FOX_STATUE = "FOUND_FOX_STATUE";
        public const string FOUND_DEER_STATUE = "FOUND_DEER_STATUE";
        public const string FOUND_CRANE_STATUE = "FOUND_CRANE_STATUE";
        public const string DOWN_THE_WELL = "DOWN_THE_WELL";

        private readonly Dictionary <string, Achievement> achievements;
        /// <summary>
        /// Returned through the out parameter when an index lookup fails: empty name, index -1 and
        /// no callback.
        /// </summary>
        private readonly Achievement InvalidAchievement = new Achievement(string.Empty, -1, null);

        public AchievementRepository()
        {
            achievements = new Dictionary<string, Achievement>();
            // Array slot n goes to the achievement with index n+1, so the array needs at least 20
            // entries. Adding an achievement means growing GetEventActions as well.
            Achievement.EventActionDelegate[] eventAction = GetEventActions();

            AddAchievement(new Achievement(INTRO_FINISHED, 1, eventAction[0]));
            AddAchievement(new Achievement(WEST_FINISHED, 2, eventAction[1]));
            AddAchievement(new Achievement(EAST_FINISHED, 3, eventAction[2]));
            AddAchievement(new Achievement(NORTH_FINISHED, 4, eventAction[3]));
            AddAchievement(new Achievement(GAME_FINISHED, 5, eventAction[4]));
            AddAchievement(new Achievement(ATTUNED_WITH_SPIRITS, 6, eventAction[5]));
            AddAchievement(new Achievement(CARTOGRAPHER, 7, eventAction[6]));
            AddAchievement(new Achievement(LAMBABY_LOVE, 8, eventAction[7]));
            AddAchievement(new Achievement(FOUND_ERIN, 9, eventAction[8]));
            AddAchievement(new Achievement(FOUND_MAMBA, 10, eventAction[9]));
            AddAchievement(new Achievement(FOUND_CRAB_ISLAND, 11, eventAction[10]));
            AddAchievement(new Achievement(FOUND_BIG_SKELETON, 12, eventAction[11]));
            AddAchievement(new Achievement(FOUND_RIFT_CAVE, 13, eventAction[12]));
            AddAchievement(new Achievement(FOUND_BATTLEFIELD, 14, eventAction[13]));
            AddAchievement(new Achievement(FOUND_STONE_MAP, 15, eventAction[14]));
            AddAchievement(new Achievement(FOUND_BIRDSHRINE, 16, eventAction[15]));
            AddAchievement(new Achievement(FOUND_FOX_STATUE, 17, eventAction[16]));
            AddAchievement(new Achievement(FOUND_DEER_STATUE, 18, eventAction[17]));
            AddAchievement(new Achievement(FOUND_CRANE_STATUE, 19, eventAction[18]));
            AddAchievement(new Achievement(DOWN_THE_WELL, 20, eventAction[19]));
        }

        /// <summary>
        /// Copies the values into a new list on every access, so callers get a snapshot in
        /// dictionary enumeration order, which is not guaranteed to be index order.
        /// </summary>
        public ReadOnlyCollection<Achievement> Achievements
        {
            get
            {
                return achievements.Values.ToList().AsReadOnly();
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unknown name, unlike the Try methods.
        /// </summary>
        public Achievement this[string identifier]
        {
            get
            {
                return achievements[identifier];
            }
        }

        public int Count
        {
            get
            {
                return achievements.Count;
            }
        }

        /// <summary>
        /// Returns the index as text, for example "7" for COMPLETED_MAP, or an empty string when
        /// the name is unknown.
        /// </summary>
        public string GetAchievementId(string apiName)
        {
            return achievements.ContainsKey(apiName) ? achievements[apiName].Index.ToString() : string.Empty;
        }

        private Achievement.EventActionDelegate[] GetEventActions()
        {
            return new Achievement.EventActionDelegate[20];
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a duplicate key, so every API name constant
        /// must be unique.
        /// </summary>
        private void AddAchievement(Achievement achievement)
        {
            achievements.Add(achievement.APIName, achievement);
        }

        /// <summary>
        /// Scans every entry and returns the first with a matching index. On a miss it returns
        /// false and leaves InvalidAchievement in the out parameter.
        /// </summary>
        public bool TryGetAchievement(int index, out Achievement achievement)
        {
            achievement = InvalidAchievement;

            foreach (var ach in this)
            {
                if (ach.Index == index)
                {
                    achievement = ach;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// On a miss the out value is default(Achievement), with a null name and index 0, rather
        /// than InvalidAchievement.
        /// </summary>
        public bool TryGetAchievement(string name, out Achievement achievement)
        {
            return achievements.TryGetValue(name, out achievement);
        }

        /// <summary>
        /// Yields the dictionary values lazily, so the order matches the Achievements snapshot.
        /// </summary>
        public IEnumerator<Achievement> GetEnumerator()
        {
            foreach (Achievement achievement in achievements.Values)
            {
                yield return achievement;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
