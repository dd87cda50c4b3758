namespace Interface
{
    /// <summary>
    /// What a menu screen does when the screen stack navigates to it or away from it.
    /// </summary>
    public enum NavigateAction
    {
        Activate,
        Inactivate,
        Show,
        Hide
    }
}
