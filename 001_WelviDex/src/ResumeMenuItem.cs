/*
 * A cancel event on this object resumes the current pause.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ResumeMenuItem : MonoBehaviour, ICancelHandler
{
    public void OnCancel(BaseEventData eventData)
    {
        Singleton<PauseHandler>.Instance.ResumeCurrent();
    }
}
