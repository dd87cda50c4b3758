namespace WelviDex.Promises
{
    /// <summary>
    /// Where a promise stands: waiting, or settled one way or the other.
    /// </summary>
    public enum PromiseState
    {
        Pending,
        Rejected,
        Resolved
    }
}
