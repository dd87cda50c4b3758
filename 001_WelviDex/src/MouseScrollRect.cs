/*
 * Handles mouse-wheel input for a ScrollRect. Start adds a Scroll entry to the EventTrigger that
 * routes scroll events to OnScroll, which moves the ScrollRect's vertical normalized position. The
 * wheel delta is set to zero when the vertical scrollbar already sits at the end the scroll would
 * push toward. The remaining delta is then scaled by scrollSensitivity and divided by the
 * scrollable height in pixels.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
[RequireComponent(typeof(EventTrigger))]
public class MouseScrollRect : MonoBehaviour
{
    private ScrollRect scroller;
    private EventTrigger trigger;
 
    void Start()
    {   
        this.scroller = GetComponent<ScrollRect>();
        this.trigger = GetComponent<EventTrigger>();
 
        EventTrigger.TriggerEvent callback = new EventTrigger.TriggerEvent();
        EventTrigger.Entry entry = new EventTrigger.Entry { callback = callback, eventID = EventTriggerType.Scroll };
        callback.AddListener(OnScroll);
        this.trigger.triggers.Add(entry);
    }
 
    public void OnScroll(BaseEventData baseEventData)
    {
        PointerEventData pointerEventData = baseEventData as PointerEventData;
        // Scroll data arrives as BaseEventData; any other event type is ignored.
        if (pointerEventData == null)
        {
            return;
        }
 
        float y = pointerEventData.scrollDelta.y;


        // Without a vertical scrollbar, no end clamping happens and the delta passes through
        // unchanged.
        if (this.scroller.verticalScrollbar != null)
        {
            switch (this.scroller.verticalScrollbar.direction)
            {
                case Scrollbar.Direction.BottomToTop:
                    // Bottom-to-top: a value of 0 is the bottom, so a downward scroll there, or an
                    // upward scroll at 1, is zeroed. The top-to-bottom case mirrors this.
                    if (this.scroller.verticalScrollbar.value == 0 && y < 0)
                    {
                        y = 0;
                    }
                    else if (this.scroller.verticalScrollbar.value == 1 && y > 0)
                    {
                        y = 0;
                    }
                    break;
                case Scrollbar.Direction.TopToBottom:
                    if (this.scroller.verticalScrollbar.value == 0 && y > 0)
                    {
                        y = 0;
                    }
                    else if (this.scroller.verticalScrollbar.value == 1 && y < 0)
                    {
                        y = 0;
                    }
                    break;
            }
        }

        // Converts the wheel delta to pixels with the scroll sensitivity, then to a fraction of
        // the scrollable height before adding it to the normalized position.
        RectTransform view = this.scroller.viewport != null ? this.scroller.viewport : (RectTransform)this.scroller.transform;
        // Example: content 1000 px tall, viewport 400 px, so the scrollable height is 600. With y
        // = 1 and sensitivity 30, the position rises by 0.05. Content that fits the view gives a
        // height of 0 or less, and nothing moves.
        float scrollable = this.scroller.content != null ? this.scroller.content.rect.height - view.rect.height : 0f;
        if (scrollable > 0f)
        {
            this.scroller.verticalNormalizedPosition += y * this.scroller.scrollSensitivity / scrollable;
        }
    }
}
