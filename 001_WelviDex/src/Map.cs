/*
 * Shows a pannable map inside a ScrollRect that can be moved by navigation input or by timed
 * swoops to a position. Start builds four edge arrows whose hide conditions read the scroll
 * position, finds the player marker and hooks the owning MenuScreen's show and hide events. Each
 * frame while the screen is showing, navigation input is turned into an accelerating, dragged,
 * clamped velocity that offsets the content, and the focus action swoops to the player marker.
 * Panning pauses while any marker reports busy or a swoop is running, and which map object is
 * active depends on whether the loaded level is the overworld.
 */
using Pathfinding;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.EventSystems;

public class Map : MonoBehaviour, IBeginDragHandler, IEndDragHandler {
    /// <summary>
    /// Threshold on the normalized scroll position below which the bottom and left arrows count as
    /// at the edge.
    /// </summary>
    public const float PADDING = 0.01f;

    [Header("General")]
    public ScrollRect scrollRect;

    public GameObject overworldMap;
    public GameObject unknownMap;

    public bool goToPlayer = false;
    public float swoopTime;

    [Header("Arrows")]
    public CanvasGroup arrowGroup;
    public Image top;
    public Image bottom;
    public Image left;
    public Image right;

    /// <summary>
    /// Filled in Start in the order top, bottom, left, right.
    /// </summary>
    private MapArrow[] arrows = new MapArrow[4];

    private InterfaceActionSet actionSet;

    public MapMarker playermarker;

    private bool autoMoving;

    public List<MapMarker> markers = new List<MapMarker>();

    private bool allowedToMove = true;
    public bool AutoMoving {
        get { return autoMoving; }
    }

    /// <summary>
    /// True while any registered marker is busy or a swoop is running; HandleMove does nothing
    /// while this is true.
    /// </summary>
    public bool Busy {
        get {
            foreach (var m in markers) {
                if (m.ISBUSY) {
                    return true;
                }
            }
            return autoMoving;
        }
    }

    public delegate void MapEvents();
    public event MapEvents OnShow;
    public event MapEvents OnHide;

    [Header("World size")]
	[SerializeField] Vector2 worldSize = Vector2.one;

    public float accelerationSpeed = 250f;
    /// <summary>
    /// Used as a power of ten on acceleration, so 1 multiplies it by 10 and 2 by 100.
    /// </summary>
    public int accelerationScale = 1;
    public float maxVelocity = 500f;
    public float drag = 1f;

    Vector2 input;
    Vector2 lastInput;

    Vector2 acceleration;
    Vector2 velocity;

    public Interface.MenuScreen screen;

    [Header("DEBUG")] public float inputdelay = 0.95f;
    

    public Vector2 WorldSize {
        get { return worldSize; }
    }

    public Vector2 MapSize {
        get {
            RectTransform rectTransform = scrollRect.content.GetComponent<RectTransform>();

            Vector2 size = new Vector2(rectTransform.rect.width, rectTransform.rect.height);

            return size;
        }
    }

    void Start() {

	    // Each arrow fades away when the view is at its edge; top and right treat 0.99 or more as
	    // the far end.
	    arrows[0] = new MapArrow(
			top,
			delegate { return scrollRect.verticalNormalizedPosition >= .99f; },
			0, 1);
		arrows[1] = new MapArrow(
			bottom,
			delegate { return scrollRect.verticalNormalizedPosition < PADDING; }, 
			0, -1);
        arrows[2] = new MapArrow(
			left,
			delegate { return scrollRect.horizontalNormalizedPosition < PADDING; },
			-1, 0);
		arrows[3] = new MapArrow(
			right,
			delegate { return scrollRect.horizontalNormalizedPosition >= .99f; },
			+1, 0);


        // Considers only markers already registered at this point; if several carry
        // PlayerMapMarker, the last one in the list is kept.
        foreach (MapMarker magh in markers)
        {
            if (magh.GetComponent<PlayerMapMarker>() != null)
            { playermarker = magh; }
        }
	    actionSet = ActionSets.GetSet<InterfaceActionSet>();

        if (screen != null)
        {
            screen.OnShow += OnOpen;
            screen.OnHide += OnClose;
        }
	}

    void OnClose()
    {
        // Disabling the ScrollRect also stops HandleMove, which checks scrollRect.enabled.
        scrollRect.enabled = false;
        if (OnHide != null)
        { OnHide(); }
    }

    void OnOpen()
    {
        // Marker positions are refreshed before OnShow and before the swoop, so the player
        // marker's anchoredPosition is current when it is used as the target.
        UpdateMap();
        scrollRect.enabled = true;
        for (var i = 0; i < markers.Count; i++)
        {
            markers[i].UpdatePosition();
        }
        
        if (OnShow != null)
        { OnShow(); }

        if (goToPlayer)
        {
            GoToOverTime(playermarker, swoopTime);
        }
    }

    void Update() {
        // Clears velocity while hidden so the map does not keep drifting when it is shown again.
        if (!screen.IsShowing)
        {
            StopMovements();
            return;
        }

        // Negated so pushing right moves the content left, revealing the right side of the map.
        input = -1f * actionSet.Navigation.Value;

        if (IsMoving() && !WasMoving()) {
            OnStartMove();
        } else if (!IsMoving() && WasMoving()) {
            OnStopMove();
        }
        
        for(int i = 0; i < arrows.Length; i++) {
			arrows[i].Update();
		}
		
        HandleMove();

        if (actionSet.MapFocusPlayer.WasPressed) {
            GoToOverTime(playermarker, 1f);
        }

        // Kept for next frame's start and stop detection in IsMoving and WasMoving.
        lastInput = input;
    }

    void OnStartMove() {

    }

    void OnStopMove() {

    }

    bool IsMoving() {
	    return input.sqrMagnitude > 0f;
    }

    bool WasMoving() {
        return lastInput.sqrMagnitude > 0f;
    }

    void StopMovements()
    {
        velocity = Vector2.zero;
        acceleration = Vector2.zero;
    }

    void UpdateMap()
    {
        if (overworldMap != null)
        {
            if (Application.loadedLevelName == "overworld")
            {
                overworldMap.SetActive(true);
            }
            else
            {
                overworldMap.SetActive(false);
            }
        }
        if (unknownMap != null)
        {
            if (Application.loadedLevelName != "overworld")
            {
                unknownMap.SetActive(true);
            }
            else
            {
                unknownMap.SetActive(false);
            }
        }
    }

	void HandleMove() {
        // Manual panning is skipped during swoops, busy markers, a disabled ScrollRect or when
        // movement is locked.
        if (!allowedToMove || !scrollRect.enabled || Busy) { return; }
	    RectTransform scrollTransform = scrollRect.GetComponent<RectTransform>();
	    RectTransform mapTransform = scrollRect.content.GetComponent<RectTransform>();
		
        acceleration = input * accelerationSpeed;
	    // Example with input (1,0), accelerationSpeed 250, scale 1 and a 0.016 s frame: 250 × 10 ×
	    // 0.016 adds 40 to velocity x; drag 1 then removes 1.6 % of it, and the magnitude is
	    // capped at maxVelocity. Unscaled time keeps this working while the game is paused.
	    velocity += acceleration * Mathf.Pow(10f, accelerationScale) * Time.unscaledDeltaTime;
	    velocity -= velocity*drag*Time.unscaledDeltaTime;
        velocity = velocity.normalized*Mathf.Min(velocity.magnitude, maxVelocity);
               
        Vector2 mapPos = mapTransform.anchoredPosition;
        // Velocity is added to the position once per frame.
        mapPos += velocity;

        // Half the difference between content and viewport size is how far the content can shift
        // each way; a 2000-wide map in an 800-wide view gives 600, so x stays within −600 to 600.
        var borderWidth = Mathf.Abs((mapTransform.rect.width*.5f)-(scrollTransform.rect.width*.5f));
        var borderHeight = Mathf.Abs((mapTransform.rect.height * .5f) - (scrollTransform.rect.height * .5f));
		
        mapPos.x = Mathf.Clamp(mapPos.x, -borderWidth, borderWidth);
        mapPos.y = Mathf.Clamp(mapPos.y, -borderHeight, borderHeight);
		
        mapTransform.anchoredPosition = mapPos;
    }

    public void GoToOverTime(MapMarker marker, float time)
    {
        if (marker == null) { return; }
        RectTransform markerTransform = marker.GetComponent<RectTransform>();

        if (markerTransform == null) { return; }

        GoToOverTime(markerTransform.anchoredPosition, time);
    }

    public void GoToOverTime(Vector2 mapPos, float time) {
        // A new request is ignored while a swoop is still running.
        if (autoMoving) { return; }
        // Starts from the content's current position; movement is not locked, but Busy still
        // blocks manual panning through autoMoving.
        StartCoroutine(DoGoToOverTime(scrollRect.content.localPosition, GetGoToPos(mapPos), time, false));
    }

    IEnumerator DoGoToOverTime(Vector2 startPos, Vector2 endPos, float time, bool disableMovement = true) {

        // Saved so the lock is restored to its earlier state rather than simply set to true.
        var oldMovementAllowed = allowedToMove;

        if (disableMovement)
        {
            allowedToMove = false;
        }

        autoMoving = true;

        float enterTime = Time.unscaledTime;
        float timeSinceStart = Time.unscaledTime - enterTime;
        float percentage = timeSinceStart / time;

        scrollRect.content.localPosition = startPos;

        while (percentage < 1f) {
            timeSinceStart = Time.unscaledTime - enterTime;
            percentage = timeSinceStart / time;
            // SmoothStep eases in and out; unscaled time lets the swoop run while the game is
            // paused.
            scrollRect.content.localPosition = Vector2.Lerp(startPos, endPos, Mathf.SmoothStep(0f, 1f, percentage));
            yield return new WaitForEndOfFrame();
        }
        // Snaps to the exact end, since the last loop step can land short of it.
        scrollRect.content.localPosition = endPos;

        allowedToMove = oldMovementAllowed;

        autoMoving = false;
    }

    public void GoTo(Vector2 mapPos) {
        scrollRect.content.localPosition = GetGoToPos(mapPos);
    }

    Vector2 GetGoToPos(Vector2 mapPos) {
        RectTransform scrollTransform = scrollRect.GetComponent<RectTransform>();
        RectTransform mapTransform = scrollRect.content.GetComponent<RectTransform>();

        float borderWidth = Mathf.Abs((mapTransform.rect.width * .5f) - (scrollTransform.rect.width * .5f));
        float borderHeight = Mathf.Abs((mapTransform.rect.height * .5f) - (scrollTransform.rect.height * .5f));

        // The content moves opposite to the map point being brought to view, then is clamped to
        // the same bounds HandleMove uses.
        mapPos *= -1f;

        mapPos.x = Mathf.Clamp(mapPos.x, -borderWidth, borderWidth);
        mapPos.y = Mathf.Clamp(mapPos.y, -borderHeight, borderHeight);

        return mapPos;
    }

    public void AddMarker(MapMarker marker) {
        markers.Add(marker);
    }

    /// <summary>
    /// A marker counts as visible when its offset from the viewport centre is within half the
    /// viewport on both axes; in an 800×600 view that means |x| ≤ 400 and |y| ≤ 300.
    /// </summary>
    bool CanSeeMarker(MapMarker marker)
    {
        RectTransform _rectTransform = marker.GetComponent<RectTransform>();
        RectTransform _scrollTransform = scrollRect.GetComponent<RectTransform>();

        Vector2 scrollHalfSize = new Vector2(_scrollTransform.rect.width*0.5f,_scrollTransform.rect.height*0.5f);

        Vector2 viewPos = ViewPosition(_rectTransform);

        viewPos.x = Mathf.Abs(viewPos.x);
        viewPos.y = Mathf.Abs(viewPos.y);

        return viewPos.x <= scrollHalfSize.x && viewPos.y <= scrollHalfSize.y;
    }

    Vector2 ViewPosition(RectTransform rectTransform) {
        return scrollRect.content.localPosition + rectTransform.localPosition;
    }

    public void OnBeginDrag ( PointerEventData eventData) {
    }

    public void OnEndDrag ( PointerEventData eventData ) {
    }
}
