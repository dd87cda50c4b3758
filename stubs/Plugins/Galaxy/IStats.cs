// Stand-in for the Galaxy SDK: the stats-and-achievements interface. Achievements are kept for the
// run; requests are answered through the listeners on the next ProcessData.
using System;

namespace Galaxy.Api
{
	/// <summary>
	/// The signed-in user's achievements (InvalidStateError when no user is signed in).
	/// </summary>
	public class IStats
	{
		internal IStats()
		{
		}

		/// <summary>Answers through the retrieve listeners with the user's ID.</summary>
		public void RequestUserStatsAndAchievements()
		{
			GalaxyState.RequireSignedIn();
			GalaxyID id = new GalaxyID(GalaxyHost.UserId);
			GalaxyState.Post(() => GalaxyState.Notify<IUserStatsAndAchievementsRetrieveListener>(
				ListenerType.USER_STATS_AND_ACHIEVEMENTS_RETRIEVE, l => l.OnUserStatsAndAchievementsRetrieveSuccess(id)));
		}

		public void GetAchievement(string name, ref bool unlocked, ref uint unlockTime)
		{
			GalaxyState.RequireSignedIn();
			uint time;
			unlocked = GalaxyState.achievements.TryGetValue(name, out time);
			unlockTime = unlocked ? time : 0u;
		}

		/// <summary>Unlocks the achievement; StoreStatsAndAchievements announces it.</summary>
		public void SetAchievement(string name)
		{
			GalaxyState.RequireSignedIn();
			if (!GalaxyState.achievements.ContainsKey(name))
			{
				GalaxyState.achievements[name] = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
				GalaxyState.unstored.Add(name);
			}
		}

		public void ClearAchievement(string name)
		{
			GalaxyState.RequireSignedIn();
			GalaxyState.achievements.Remove(name);
			GalaxyState.unstored.Remove(name);
		}

		/// <summary>Answers through the achievement-change listeners (each unlock since the last store), then the store listeners.</summary>
		public void StoreStatsAndAchievements()
		{
			GalaxyState.RequireSignedIn();
			string[] unlocked = GalaxyState.unstored.ToArray();
			GalaxyState.unstored.Clear();
			GalaxyState.Post(() =>
			{
				foreach (string name in unlocked)
				{
					GalaxyState.Notify<IAchievementChangeListener>(ListenerType.ACHIEVEMENT_CHANGE, l => l.OnAchievementUnlocked(name));
				}

				GalaxyState.Notify<IStatsAndAchievementsStoreListener>(ListenerType.STATS_AND_ACHIEVEMENTS_STORE, l => l.OnUserStatsAndAchievementsStoreSuccess());
			});
		}
	}
}
