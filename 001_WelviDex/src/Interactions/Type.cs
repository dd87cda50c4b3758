namespace Interactions
{
    /// <summary>
    /// How long an interaction lasts: it ends at once (None), after one act (Single), or while the
    /// interact button is held (Hold).
    /// </summary>
    public enum Type
    {
        None = 0,
        Single,
        Hold
    }
}
