namespace WelviDex.Achievements
{
    /// <summary>
    /// Whether an achievement is unlocked.
    /// </summary>
    public enum Status
    {
        Unknown,
        Locked,
        Unlocked
    }
}
