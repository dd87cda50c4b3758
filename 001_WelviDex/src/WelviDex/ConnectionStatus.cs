namespace WelviDex
{
    /// <summary>
    /// Whether the platform's services can be reached.
    /// </summary>
    public enum ConnectionStatus
    {
        Unknown,
        Offline,
        Online
    }
}
