/*
 * Detects GameObjects whose Entity carries a VisualAspect, in two zones around a base point.
 * Anything within FeelingRange is sensed whatever its direction or occlusion. Targets out to Range
 * must also fall inside a horizontal cone of Angle degrees and, when RequireLineOfSight is set, be
 * hit first by a linecast aimed at one of up to three points on their collider. The base point
 * comes from MountingPoint or the owning GameObject, and rotationMode picks the facing. DrawGizmos
 * draws both zones and the cone with the same point helpers that define the shapes.
 */
using System.Collections.Generic;
using UnityEngine;

public class VisualSensor : GameObjectSensor
{
    public enum RotationMode
    {
        Orientation,
        Inherit,
    }

    [SerializeField]
    private Transform mountingPoint;

    [SerializeField]
    private Vector3 positionOffset;

    [SerializeField]
    private Vector3 orientation;

    [SerializeField]
    private float angleOffset;

    [SerializeField]
    private float feelingRange;

    [SerializeField]
    private int angle;

    [SerializeField]
    private bool requireLineOfSight;

    [SerializeField]
    public RotationMode rotationMode = RotationMode.Inherit;

    public Transform MountingPoint
    {
        get
        {
            return mountingPoint;
        }

        set
        {
            mountingPoint = value;
        }
    }

    public Vector3 PositionOffset
    {
        get
        {
            return positionOffset;
        }

        set
        {
            positionOffset = value;
        }
    }

    public Vector3 Orientation
    {
        get
        {
            return orientation;
        }

        set
        {
            orientation = value;
        }
    }

    public float AngleOffset
    {
        get
        {
            return angleOffset;
        }

        set
        {
            angleOffset = value;
        }
    }

    public float FeelingRange
    {
        get
        {
            return feelingRange;
        }

        set
        {
            feelingRange = value;
        }
    }

    public int Angle
    {
        get
        {
            return angle;
        }

        set
        {
            angle = value;
        }
    }

    public bool RequireLineOfSight
    {
        get {
            return requireLineOfSight;
        }

        set {
            requireLineOfSight = value;
        }
    }

    /// <summary>
    /// Falls back to the owning GameObject's transform when no mounting point is set, so GameObject
    /// must be assigned, as Init does, before sensing or drawing.
    /// </summary>
    private Transform BaseTransform
    {
        get
        {
            if (MountingPoint == null)
            {
                return GameObject.transform;
            }
            else
            {
                return MountingPoint;
            }
        }
    }

    private Vector3 Position
    {
        get
        {
            return BaseTransform.position;
        }
    }

    /// <summary>
    /// In Orientation mode the serialized vector is used as a world-space direction and is not
    /// rotated by the base transform. Inherit follows the base transform's forward.
    /// </summary>
    public Vector3 Forward
    {
        get
        {
            if (rotationMode == RotationMode.Orientation)
            {
                return Orientation;
            }
            if (rotationMode == RotationMode.Inherit)
            {
                return (BaseTransform.forward);
            }
            else
            {
                return Vector3.forward;
            }
        }

        
    }

    /// <summary>
    /// Sets defaults: Angle 360 makes the cone a full circle, and FeelingRange keeps its serialized
    /// value.
    /// </summary>
    public override void Init(GameObject gameObject)
    {
        Name = "Visual Sensor";
        GameObject = gameObject;
        Range = 10;
        Angle = 360;
        Color = new Color(Random.value, Random.value, Random.value, 1.0f);
        RequireLineOfSight = true;
        AutoRun = false;
        DrawInScene = true;
    }

    public override List<GameObject> Sense()
    {
        return (LayeredSense(Position, Forward));
    }

    

    private List<GameObject> LayeredSense(Vector3 basePosition, Vector3 forward)
    {
        var sensorVisual = new List<GameObject>();

        // First pass: every LayerMask collider within FeelingRange whose Entity has a VisualAspect
        // is sensed, with no angle or sight test.
        var new_targets = Physics.OverlapSphere(basePosition, FeelingRange, LayerMask);

        for (var i = 0; i < new_targets.Length; i++)
        {
            Entity entity = new_targets[i].GetComponent<Entity>();
            
            if (entity != null)
            {
                VisualAspect visualAspect = entity.GetAspect<VisualAspect>();
                if (visualAspect != null)
                {
                    sensorVisual.Add(new_targets[i].gameObject);
                }
            }
        }

        // Second pass covers the outer zone out to Range. A target whose transform is closer than
        // FeelingRange is skipped here because the first pass has already judged it.
        new_targets = Physics.OverlapSphere(basePosition, Range, LayerMask);

        for (var i = 0; i < new_targets.Length; i++)
        {
            if (Vector3.Distance(basePosition, new_targets[i].transform.position) < FeelingRange)
            {
                continue;
            }
            var entity = new_targets[i].GetComponent<Entity>();

            if (entity == null)
            {
                continue;
            }
            var visualAspect = entity.GetAspect<VisualAspect>();
            if (visualAspect == null)
            {
                continue;
            }
            // The facing is turned by AngleOffset degrees about world Y before the comparison, so
            // the cone can point to one side of forward.
            var ortho_orientation = Quaternion.Euler(0, AngleOffset, 0) * forward;
            var ortho_targetDirection = new_targets[i].transform.position - basePosition;

            // Work in Horizontal plane, little bit hacky but works good
            ortho_orientation[1] = 0;
            ortho_targetDirection[1] = 0;

            Debug.DrawLine(basePosition, new_targets[i].gameObject.transform.position, Color.yellow);

            var angleDiff = Vector3.Angle(ortho_orientation, ortho_targetDirection);

            // The cone is split evenly on both sides of the facing: with Angle 90, targets up to
            // 45 degrees off the offset facing pass.
            if (angleDiff <= Angle * 0.5f)
            {
                if (!RequireLineOfSight)
                {
                    sensorVisual.Add(new_targets[i].gameObject);
                }
                else
                {
                    // Whole arsenal of heuristics for target visibility testing

                    var collider = new_targets[i].gameObject.GetComponent<Collider>();
                    // Bounds.Expand with a negative amount shrinks the box to three quarters of
                    // its size on each axis, which keeps the test points inside the collider. For
                    // a height of 2 the size becomes 1.5 and extents.y becomes 0.75.
                    var viewPointBounds = collider.bounds;
                    viewPointBounds.Expand(-viewPointBounds.size * 0.25f);


                    var viewPoint = viewPointBounds.center;
                    // The first aim point is the top of the shrunk box, its centre raised by half
                    // its height.
                    var verticalOffset = Vector3.up*viewPointBounds.extents.y;
                    var viewPointDir = viewPoint + verticalOffset;

                    // Up to three linecasts are tried, each one half-height lower than the last:
                    // top, then centre, then bottom. With the centre at y 1 and extents.y 0.75,
                    // the aim heights are 1.75, 1.0 and 0.25. The target is added on the first
                    // clear hit; nothing is added if all three casts are blocked or hit something
                    // else.
                    for (var point = 0; point <= 2; point++)
                    {
                        RaycastHit rayCastHit;
                        // The hit counts only when the first collider struck belongs to the
                        // target's own GameObject, compared by instance ID.
                        if (Physics.Linecast(basePosition, viewPointDir, out rayCastHit) && 
                            rayCastHit.collider.gameObject.GetInstanceID() == new_targets[i].gameObject.GetInstanceID())
                        {
                            Debug.DrawLine(basePosition, viewPointDir, Color.green);
                            sensorVisual.Add(new_targets[i].gameObject);
                            break;
                        }
                        else
                        {
                            Debug.DrawLine(basePosition, viewPointDir, Color.red);
                            viewPointDir -= verticalOffset;
                        }

                    }

                }

            }

        }
        return sensorVisual;
    }

    /// <summary>
    /// Draws a full disc of radius FeelingRange, a fan of Angle one-degree slices of radius Range
    /// centred on the facing, and two vertical circles of radius Range.
    /// </summary>
    public override void DrawGizmos()
    {
        if (!DrawInScene)
            return;

        var oldColor = Gizmos.color;
        Gizmos.color = Color;
        // startAngle is passed as diff, and GetHorizontalPoint halves it. With Angle 90,
        // startAngle is 270 and the rotation is 135, so the slices span 135 to 225 degrees.
        // Subtracting each point from Position mirrors them to span -45 to 45 degrees around the
        // facing.
        int startAngle = 360 - Angle;
        for (var i = 0; i < 360; i++)
        {
            var tempColor = Gizmos.color;
            tempColor.a = 1.0f;
            Gizmos.color = tempColor;
            Gizmos.DrawLine(Position - GetHorizontalPoint(Forward, FeelingRange, i, 0), Position - GetHorizontalPoint(Forward, FeelingRange, (i + 1), 0));
            tempColor.a = 0.25f;
            Gizmos.color = tempColor;
            Gizmos.DrawLine(Position, Position - GetHorizontalPoint(Forward, FeelingRange, i, 0));

        }
        for (var i = 0; i < Angle; i++)
        {
            var tempColor = Gizmos.color;
            tempColor.a = 1.0f;
            Gizmos.color = tempColor;
            Gizmos.DrawLine(Position - GetHorizontalPoint(Forward, Range, i, startAngle), Position - GetHorizontalPoint(Forward, Range, (i + 1), startAngle));
            tempColor.a = 0.25f;
            Gizmos.color = tempColor;
            Gizmos.DrawLine(Position, Position - GetHorizontalPoint(Forward, Range, i, startAngle));

        }

        Gizmos.color = Color;
        // Edge lines close the fan only when it is not a full circle.
        if (Angle != 360)
        {
            Gizmos.DrawLine(Position, Position - GetHorizontalPoint(Forward, Range, 0, startAngle));
            Gizmos.DrawLine(Position, Position - GetHorizontalPoint(Forward, Range, Angle, startAngle));
        }


        // Two circles in world axes that ignore Forward and AngleOffset: flip false draws in the
        // Y-Z plane and flip true in the X-Y plane.
        for (var i = 0; i < 360; i++)
        {
            var tempColor = Gizmos.color;
            tempColor.a = 1.0f;
            Gizmos.color = tempColor;
            Gizmos.DrawLine(Position - GetVerticalPoint(i, startAngle, false), Position - GetVerticalPoint((i + 1), startAngle, false));
            Gizmos.DrawLine(Position - GetVerticalPoint(i, startAngle, true), Position - GetVerticalPoint((i + 1), startAngle, true));

        }


        Gizmos.color = oldColor;
    }

    /// <summary>
    /// Builds a point on a horizontal circle of the given radius, with degree 0 on local +Z and
    /// degree 90 on local +X. It then rotates the point into the sensor's frame by the facing,
    /// AngleOffset and half of diff.
    /// </summary>
    public Vector3 GetHorizontalPoint(Vector3 forward, float range, int degree, float diff)
    {
        var cos = range * Mathf.Cos(degree*Mathf.Deg2Rad);
        var sin = range * Mathf.Sin(degree*Mathf.Deg2Rad);

        var point = Vector3.one;
        point.x = sin;
        point.y = 0;
        point.z = cos;

        point = Matrix4x4.TRS(Vector3.zero, Quaternion.LookRotation(forward)*Quaternion.Euler(0, AngleOffset, 0) * Quaternion.Euler(0, diff*0.5f, 0), Vector3.one).MultiplyPoint(point);

        // Zeroing Y after the rotation keeps the shape flat even when the facing is tilted up or
        // down.
        point.y = 0;

        return point;
    }

    /// <summary>
    /// Returns a point on a circle of radius Range in world axes, with degree 0 straight up at y =
    /// Range; flip chooses the X-Y or the Y-Z plane.
    /// </summary>
    public Vector3 GetVerticalPoint(int degree, float diff, bool flip)
    {
        var cos = Range*Mathf.Cos(degree*Mathf.Deg2Rad);
        var sin = Range*Mathf.Sin(degree*Mathf.Deg2Rad);

        var point = Vector3.one;
        point.x = flip ? sin : 0;
        point.y = cos;
        point.z = flip ? 0 : sin;


        return point;
    }
}
