namespace WelviDex.Storage
{
    /// <summary>
    /// Whether a storage holds a save.
    /// </summary>
    public enum HasSaveStatus
    {
        Unknown,
        False,
        True
    }
}
