/*
 * On Start, sets the scroll sensitivity to one item's height and resizes the ScrollRect to show
 * viewportHeightCount items. For example, a 40-high item with a count of 5 gives a height of 200.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
public class SetScrollHeightAsItem : MonoBehaviour
{
    [SerializeField]
    private RectTransform item;
    
    [SerializeField]
    private int viewportHeightCount = 1;

    private void Start()
    {
        // With no item assigned, sensitivity and size stay as they are.
        if (item != null)
        {
            var scroll = GetComponent<ScrollRect>();

            scroll.scrollSensitivity = item.rect.height;

            var size = item.rect.height * viewportHeightCount;
            
            scroll.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, size);
        }
    }
}
