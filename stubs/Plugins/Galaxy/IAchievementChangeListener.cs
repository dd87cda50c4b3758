// Stand-in for the Galaxy SDK: the listener of achievement unlocks.
namespace Galaxy.Api
{
	/// <summary>
	/// Told when an achievement of the user is unlocked (once stored).
	/// </summary>
	public abstract class IAchievementChangeListener : GalaxyTypeAwareListenerAchievementChange
	{
		public abstract void OnAchievementUnlocked(string name);
	}
}
