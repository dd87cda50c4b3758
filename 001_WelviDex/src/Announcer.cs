using System;

/// <summary>
/// The one announcer of the game: the event box listens to it, showing an announcement's text when
/// it starts and lowering its banner when it finishes.
/// </summary>
public class Announcer : Singleton<Announcer>
{
    /// <summary>
    /// Raised when an announcement starts, with what it announces.
    /// </summary>
    public event Action<AnnouncerDataObject> OnAnnounceStart;

    /// <summary>
    /// Raised when the current announcement is over.
    /// </summary>
    public event Action OnAnnounceFinish;

    /// <summary>
    /// Readies the announcer for its listeners. Reaching the instance already made it, so there is
    /// nothing more to prepare, and calling it again does no harm.
    /// </summary>
    public void Init()
    {
    }
}
