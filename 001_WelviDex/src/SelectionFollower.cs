/*
 * Slides and resizes its own RectTransform toward the selected element under content, along one
 * axis, each LateUpdate. FindTarget reads the EventSystem selection into target and, when
 * hideOnDeselect is set, fades the visual in or out as the selection enters or leaves content.
 * Movement and sizing use Lerp with unscaled delta time, so the follower eases toward the target
 * while timeScale is 0. Work is skipped while the enclosing MenuScreen is hidden. Derived classes
 * can replace FindTarget, MovePosition or MoveSize.
 */
using Interface;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SelectionFollower : MonoBehaviour
{
    [SerializeField]
    protected float moveSpeed = 1f;
    
    [SerializeField]
    protected RectTransform.Axis axis = RectTransform.Axis.Vertical;
    
    [SerializeField]
    protected float scaleSpeed = 1f;
    
    [SerializeField]
    private bool boundByParent = true;
    
    /// <summary>
    /// Reused buffer for GetWorldCorners, so no array is allocated each frame.
    /// </summary>
    private readonly Vector3[] corners = new Vector3[4];
    public RectTransform content;

    [SerializeField]
    private Image visual;
    
    [SerializeField]
    private bool hideOnDeselect;
    
    private bool isShowing;
    protected RectTransform rectTransform;
    protected RectTransform parentRT;
    /// <summary>
    /// Target most recently followed. FindTarget compares against it before reassigning target.
    /// </summary>
    protected RectTransform lastSelection;
    /// <summary>
    /// Keeps its last value when the selection leaves content, so the follower stays on the last
    /// element inside.
    /// </summary>
    protected RectTransform target;
    protected MenuScreen parentMenuScreen;

    protected RectTransform RectTransform
    {
        get
        {
            if (rectTransform == null)
            {
                rectTransform = GetComponent<RectTransform>();
            }
            return rectTransform;
        }
    }

    protected RectTransform ParentRT
    {
        get
        {
            if (parentRT == null)
            {
                parentRT = RectTransform.parent.GetComponent<RectTransform>();
            }
            return parentRT;
        }
    }
    
    protected virtual void Start()
    {
        parentMenuScreen = GetComponentInParent<MenuScreen>();

        // Prime start value. This makes sure you don't need to trigger a select event to get things going.
        var es = EventSystem.current;
        var selection = es.currentSelectedGameObject != null ? es.currentSelectedGameObject.GetComponent<RectTransform>() : null;
        if (selection != null && content != null && selection.IsChildOf(content))
        {
            target = selection;
        }
        
        // Starts hidden when hideOnDeselect is set. The visual then fades in only once FindTarget
        // sees a selection under content.
        if (hideOnDeselect)
        {
            Hide();
        }
    }

    /// <summary>
    /// Running in LateUpdate lets it see selection changes made during this frame's Update calls.
    /// </summary>
    protected virtual void LateUpdate()
    {
        if(parentMenuScreen != null && parentMenuScreen.IsHidden)
        {
            // menu is hidden, no need to do a late update.
            return;
        }
        
        FindTarget();

        // Stays null until something under content has been selected, either in Start or in
        // FindTarget.
        if (target != null)
        {
            if(axis == RectTransform.Axis.Vertical)
            {
                var size = target.rect.height;
                // Size comes from the target's local rect while MoveSize sets this object's rect,
                // so both are assumed to use the same scale.
                MoveSize(size, axis);

                target.GetWorldCorners(corners);
                // Average of the four world corners. Example: corners (0,0), (0,40), (100,40) and
                // (100,0) give a center of (50,20).
                var center = GetCenter(corners);
                
                MovePosition(center.y, axis);
                lastSelection = target;
            }
            else if(axis == RectTransform.Axis.Horizontal)
            {
                var size = target.rect.width;
                MoveSize(size, axis);

                target.GetWorldCorners(corners);
                var center = GetCenter(corners);
                
                MovePosition(center.x, axis);
                lastSelection = target;
            }
        }
    }

    private Vector3 GetCenter(Vector3[] corners)
    {
        var res = Vector3.zero;
        for (var i = 0; i < corners.Length; i++)
        {
            res += corners[i];
        }
        return res / corners.Length;
    }
    
    protected virtual void FindTarget()
    {
        // Use an Event System to handle input events
        var es = EventSystem.current;
        // Without content or an EventSystem, the target and visibility are left unchanged.
        if (content == null || es == null)
        {
            return;
        }
        
        var selection = es.currentSelectedGameObject != null ? es.currentSelectedGameObject.GetComponent<RectTransform>() : null;
        if (selection != null)
        {
            // check if it is our child (or child of child)
            if (selection.IsChildOf(content))
            {
                // The isShowing checks stop a fade from restarting every frame.
                if (hideOnDeselect && !isShowing)
                {
                    Show();
                }
                
                // get position and width
                if (selection != lastSelection)
                {
                    target = selection;
                }
            }
            else
            {
                if (hideOnDeselect && isShowing)
                {
                    Hide();
                }
            }
        }
        else
        {
            if (hideOnDeselect && isShowing)
            {
                Hide();
            }
        }
    }

    private void Hide()
    {
        isShowing = false;
        if (visual != null)
        {
            // The final true ignores timeScale, so the 0.15 s fade also runs while the game is
            // paused.
            visual.CrossFadeAlpha(0f, 0.15f, true);
        }
    }
    
    private void Show()
    {
        isShowing = true;
        if (visual != null)
        {
            visual.CrossFadeAlpha(1f, 0.15f, true);
        }
    }
    
    protected virtual void MovePosition(float newValue, RectTransform.Axis axis)
    {
        if (axis == RectTransform.Axis.Vertical)
        {
            var position = RectTransform.position;
            // Only the tracked coordinate changes; the other axis keeps the follower's own
            // position.
            position.y = Mathf.Lerp(position.y, newValue, Time.unscaledDeltaTime * moveSpeed);
            RectTransform.position = position;
        }
        else if (axis == RectTransform.Axis.Horizontal)
        {
            var position = RectTransform.position;
            position.x = Mathf.Lerp(position.x, newValue, Time.unscaledDeltaTime * moveSpeed);
            RectTransform.position = position;
        }						
    }
    
    protected virtual void MoveSize(float to, RectTransform.Axis axis)
    {
        if (axis == RectTransform.Axis.Vertical)
        {
            // Keeps the current anchors and eases the size toward the target's, using the same
            // per-second factor scheme as moveSpeed.
            RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Mathf.Lerp(RectTransform.rect.height, to, Time.unscaledDeltaTime * scaleSpeed));
        }
        else if (axis == RectTransform.Axis.Horizontal)
        {
            RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Mathf.Lerp(RectTransform.rect.width, to, Time.unscaledDeltaTime * scaleSpeed));
        }
    }
}
