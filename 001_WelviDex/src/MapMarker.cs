/*
 * Places a UI marker on the Map by scaling a tracked transform's world x and z into map
 * coordinates and turning its yaw into a 2D rotation. On Start it finds the parent Map and
 * registers itself, and Map calls UpdatePosition when it opens; subclasses can turn off position
 * or rotation updates.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapMarker : MonoBehaviour
{
    [Header("Tracking: ")]

    [SerializeField]
    protected Transform trackingTransform;

    RectTransform rectTransform;

    protected Map map;
    protected bool setrotation = true;
    protected bool setposition = true;

    public bool isbusy;

    /// <summary>
    /// Map treats any busy marker as a reason to block panning.
    /// </summary>
    public bool ISBUSY
    {
        get { return isbusy; }
    }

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

    const float hidepadding = 0.1f;
    

    protected virtual void Start()
    {
        map = transform.GetComponentInParent<Map>();
        if (map != null)
        {
            map.AddMarker(this);
        }
    }

    public virtual void UpdatePosition()
    {
        // Nothing is moved until both a parent Map and a tracked transform exist.
        if (map == null|| trackingTransform == null) { return; }
        

        if (setposition)
        {
            RectTransform.anchoredPosition = GetPosition();
        }

        if (setrotation)
        {
            RectTransform.rotation = GetRotation();
        }
    }

    public void Track(Transform t)
    {
        trackingTransform = t;
    }

    Vector2 GetPosition()
    {
        // Example: world x 50 with WorldSize x 200 and map width 1000 gives 50 / 200 × 1000 = 250.
        Vector2 pos = new Vector2(((trackingTransform.position.x / map.WorldSize.x) * map.MapSize.x),
        ((trackingTransform.position.z / map.WorldSize.y) * map.MapSize.y));

        return pos;
    }

    Quaternion GetRotation()
    {
        Vector3 euler = trackingTransform.rotation.eulerAngles;
        
        // World yaw becomes a negated roll with a 270° offset, so a yaw of 0 gives −270°, the same
        // as 90°.
        return Quaternion.Euler(0f,0f, -(euler.y) - 270f);
    }
}
