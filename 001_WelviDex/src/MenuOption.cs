/*
 * Nudges a serialized label to the right by movement units while its selectable is selected, and
 * back when it is deselected. It animates in unscaled time, so it also works while the game is
 * paused.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class MenuOption : MonoBehaviour, ISelectHandler, IDeselectHandler
{
    [SerializeField]
    private RectTransform labelRT = default;
    private Vector2 start;
    private Vector2 end;

    private Coroutine movementRoutine;

    [SerializeField]
    private float movement = 10f;
    [SerializeField]
    private float movementTime = 0.25f;

    private void Awake()
    {
        if (labelRT != null)
        {
            // Rest and selected positions are fixed once in Awake. For example, a label at (20,0)
            // with movement 10 moves between (20,0) and (30,0).
            start = labelRT.anchoredPosition;
            end = labelRT.anchoredPosition + Vector2.right * movement;
        }
    }

    public void OnSelect(BaseEventData eventData)
    {
        if (labelRT == null)
        {
            return;
        }

        movementRoutine = StartCoroutine(Move(labelRT, start, end, movementTime));
    }

    public void OnDeselect(BaseEventData eventData)
    {
        if (labelRT == null)
        {
            return;
        }

        // Stops a running slide so that two routines never write the position at once. The return
        // slide then starts from end, not from where the label stopped.
        if (movementRoutine != null)
        {
            StopCoroutine(movementRoutine);
        }

        movementRoutine = StartCoroutine(Move(labelRT, end, start, movementTime));
    }

    private IEnumerator Move(RectTransform rt, Vector2 start, Vector2 end, float time)
    {
        float enterTime = Time.unscaledTime;
        float percentage = 0;
        while (percentage < 1)
        {
            float timeSinceStart = Time.unscaledTime - enterTime;
            percentage = timeSinceStart / time;
            rt.anchoredPosition = Vector2.Lerp(start, end, percentage);
            yield return new WaitForEndOfFrame();
        }
    }
}
