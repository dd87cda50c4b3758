/// <summary>
/// Pause asks PauseHandler for the System-type pausable and pauses with it only if the lookup
/// succeeds; Resume resumes the current one.
/// </summary>
public class PauseActions : UnityEngine.MonoBehaviour
{
  public void Pause()
  {
    IPausable pausable;

    if (PauseHandler.Instance.GetPausable(PauseHandler.PauseType.System, out pausable))
    {
      PauseHandler.Instance.Pause(pausable);
    }
  }

  public void Resume()
  {
    PauseHandler.Instance.ResumeCurrent();
  }
}
