/*
 * Keeps the selected UI element visible inside a vertical ScrollRect. Update scrolls whenever the
 * EventSystem selection changes. OnUpdateSelected does the same while this object is selected,
 * unless a wheel scroll happened in the last quarter second. OnScroll moves the selection up or
 * down through Selectable navigation once the selected element has left the viewport, and the next
 * Update then scrolls to the new selection. FindLocation and ScrollToObject compute viewport edges
 * and the scroll position in content-local y coordinates.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
public class ScrollToSelected : MonoBehaviour, IUpdateSelectedHandler, IScrollHandler
{
    /// <summary>
    /// Fraction of the selected element's height added as padding when scrolling; at 0 the
    /// element's edge lines up exactly with the viewport edge.
    /// </summary>
    private const float SCROLL_MARGIN = 0f;
    /// <summary>
    /// Seconds after a wheel scroll during which OnUpdateSelected leaves the scroll position alone.
    /// </summary>
    private const float SCROLL_TIME_SAFESZONE = 0.25f;

    private enum Location
    {
        Inside,
        Above,
        Below
    }

    /// <summary>
    /// Difference is the content-local y that ScrollToObject aligns with the viewport; it stays 0
    /// for Inside.
    /// </summary>
    private struct ScrollResult
    {
        readonly Location location;
        readonly float difference;

        public ScrollResult(Location location, float difference)
        {
            this.location = location;
            this.difference = difference;
        }

        public Location Location
        {
            get { return location; }
        }

        public float Difference
        {
            get { return difference; }
        }
    }

    /// <summary>
    /// Time.time of the most recent OnScroll, compared in OnUpdateSelected.
    /// </summary>
    private float lastScroll;

    private GameObject lastSelectedGameObject;

    private ScrollRect scrollRect;

    public ScrollRect ScrollRect
    {
        get
        {
            if (scrollRect == null)
            {
                scrollRect = GetComponent<ScrollRect>();
            }
            return scrollRect;
        }
    }

    private float ContentHeight
    {
        get { return ScrollRect.content.rect.height; }
    }

    private float ViewportHeight
    {
        get { return ScrollRect.viewport.rect.height; }
    }

    private void Update() 
    {
        if (ValueHasChanged())
        {
            if(EventSystem.current.currentSelectedGameObject != null)
            {
                ScrollToObject(EventSystem.current.currentSelectedGameObject);
            }
        }
        // Stored after the check so the next frame compares against this frame's selection.
        lastSelectedGameObject = EventSystem.current.currentSelectedGameObject;
    }

    bool ValueHasChanged()
    {
        if (EventSystem.current.currentSelectedGameObject != lastSelectedGameObject)
        {
            return true;
        }

        return false;
    }

    void ScrollToObject(GameObject selectedObject)
    {
        float contenthHeight = ScrollRect.content.rect.height;
        float viewportHeight = ScrollRect.viewport.rect.height;

        var selectedRT = selectedObject.GetComponent<RectTransform>();

        var result = FindLocation(selectedRT);

        if (result.Location == Location.Inside)
        {
            return;
        }

        // Inverts the edge formula in FindLocation. Example: content 1000, viewport 200, view at
        // the top (bottom edge -200), item at y -300 with height 50: bottom is -325, so the result
        // is Below with difference -325, and normY = (-325 + 1000) / 800 = 0.84375. The new bottom
        // edge is 800 × 0.84375 − 1000 = −325, so the item's bottom now sits on the viewport's
        // bottom.
        var normY = (result.Difference + contenthHeight) / (contenthHeight - viewportHeight);

        // Horizontal normalized position is always reset to 0.
        ScrollRect.normalizedPosition = new Vector2(0f, Mathf.Clamp01(normY));
    }

    private ScrollResult FindLocation(RectTransform selectedRT)
    {
        // localPosition is relative to the element's own parent, so this treats the element as a
        // direct child of content.
        var locY = selectedRT.localPosition.y;

        var top = locY + (selectedRT.rect.height / 2);
        var bottom = locY - (selectedRT.rect.height / 2);

        // Visible band in content-local y. At normalized y 1 with content 1000 and viewport 200,
        // it runs from -200 to 0. At normalized y 0 it runs from -1000 to -800.
        var bottomEdge = ((ContentHeight - ViewportHeight) * ScrollRect.normalizedPosition.y) - ContentHeight;
        var topEdge = bottomEdge + ViewportHeight;

        var location = Location.Inside;
        var difference = 0f;

        if (top > topEdge)
        {
            // Subtracting the viewport height makes ScrollToObject place the element's top on the
            // viewport's top edge.
            difference = top - ViewportHeight + (selectedRT.rect.height * SCROLL_MARGIN);
            location = Location.Above;
        }
        else if (bottom < bottomEdge)
        {
            difference = bottom - (selectedRT.rect.height * SCROLL_MARGIN);
            location = Location.Below;
        }
        else 
        {
            return new ScrollResult(Location.Inside, 0f);
        }

        return new ScrollResult(location, difference);
    }

    public void OnUpdateSelected(BaseEventData eventData)
    {
        if(Time.time > lastScroll + SCROLL_TIME_SAFESZONE)
        {
            ScrollToObject(eventData.selectedObject);
        }
    }

    public void OnScroll(PointerEventData eventData)
    {
        // Recorded before the early returns, so every wheel event holds off OnUpdateSelected for
        // the safe-zone time.
        lastScroll = Time.time;

        if (eventData.selectedObject == null)
        {
            return;
        }

        var checkSelectable = eventData.selectedObject.GetComponent<Selectable>();

        if (checkSelectable == null)
        {
            return;
        }

        var result = FindLocation(checkSelectable.GetComponent<RectTransform>());

        // While the selected element is still in view, the selection stays where it is.
        if (result.Location == Location.Inside)
        {
            return;
        }

        // A negative delta moves the selection down; zero or positive moves it up. Navigation
        // modes other than Explicit and Automatic leave the selection unchanged.
        if (eventData.scrollDelta.y < 0)
        {
            if (checkSelectable.navigation.mode == Navigation.Mode.Explicit)
            {
                if (checkSelectable.navigation.selectOnDown != null)
                {
                    checkSelectable.navigation.selectOnDown.Select();
                }
            }
            else if (checkSelectable.navigation.mode == Navigation.Mode.Automatic)
            {
                var next = checkSelectable.FindSelectableOnDown();
                if (next != null)
                {
                    next.Select();
                }
            }
        }

        else
        {
            if (checkSelectable.navigation.mode == Navigation.Mode.Explicit)
            {
                if (checkSelectable.navigation.selectOnUp != null)
                {
                    checkSelectable.navigation.selectOnUp.Select();
                }
            }
            else if (checkSelectable.navigation.mode == Navigation.Mode.Automatic)
            {
                var next = checkSelectable.FindSelectableOnUp();
                if (next != null)
                {
                    next.Select();
                }
            }
        }

    }
}
