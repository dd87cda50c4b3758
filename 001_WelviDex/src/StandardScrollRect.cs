/*
 * ScrollRect whose drag handlers do nothing, so pointer drags never move the content; the rest of
 * ScrollRect's behavior is inherited.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class StandardScrollRect : ScrollRect
{
    public override void OnBeginDrag(PointerEventData eventData)
    {
        // empty 
    }

    public override void OnDrag(PointerEventData eventData)
    {
        // empty 
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        // empty 
    }
}
