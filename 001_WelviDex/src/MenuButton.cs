/*
 * Slides a button's child TextMeshPro label along a direction while the button is selected and
 * back again when it is deselected. Awake computes the two anchored positions and places the label
 * at the start one. Select and deselect then run Move coroutines between them in unscaled time.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public class MenuButton : MonoBehaviour, ISelectHandler, IDeselectHandler
{
    private TextMeshProUGUI childText;
    private RectTransform childTextRT;
    [SerializeField]
    private bool invert = false;
    private Vector2 start;
    private Vector2 end;

    private Coroutine movementRoutine;

    [SerializeField]
    private Vector2 direction = Vector2.right;
    [SerializeField]
    private float movement = 10f;
    [SerializeField]
    private float movementTime = 0.25f;

    private void Awake()
    {
        childText = GetComponentInChildren<TextMeshProUGUI>();
        if (childText != null)
        {
            childTextRT = childText.GetComponent<RectTransform>();
            if (childTextRT != null)
            {
                // With invert, the laid-out position is the selected end and the rest position
                // sits movement units back along the direction. For example, anchored (0,0),
                // direction (2,0) and movement 10 give start (-10,0) and end (0,0).
                if (invert)
                {
                    start = childTextRT.anchoredPosition - direction.normalized * movement;
                    end = childTextRT.anchoredPosition;
                }
                else
                {
                    start = childTextRT.anchoredPosition;
                    end = start + direction.normalized * movement;
                }
                childTextRT.anchoredPosition = start;
            }
        }
    }

    public void OnSelect(BaseEventData eventData)
    {
        if (childText == null || childTextRT == null)
        {
            return;
        }

        // Moves from start to end over movementTime seconds.
        movementRoutine = StartCoroutine(Move(childTextRT, start, end, movementTime));
    }

    public void OnDeselect(BaseEventData eventData)
    {
        if (childText == null || childTextRT == null)
        {
            return;
        }

        // Stops a running slide so that only one routine writes the label position. The return
        // slide still starts from end.
        if (movementRoutine != null)
        {
            StopCoroutine(movementRoutine);
        }

        movementRoutine = StartCoroutine(Move(childTextRT, end, start, movementTime));
    }

    private IEnumerator Move(RectTransform rt, Vector2 start, Vector2 end, float time)
    {
        float enterTime = Time.unscaledTime;
        float percentage = 0;
        // Percentage isn't clamped here, but Vector2.Lerp clamps it, so the final frame lands on
        // end.
        while (percentage < 1)
        {
            float timeSinceStart = Time.unscaledTime - enterTime;
            percentage = timeSinceStart / time;
            rt.anchoredPosition = Vector2.Lerp(start, end, percentage);
            yield return new WaitForEndOfFrame();
        }
    }
}
