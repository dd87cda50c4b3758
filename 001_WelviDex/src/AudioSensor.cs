/*
 * Finds entities within Range of a base point whose AudioAspect reports that it is pinging, and
 * returns their positions; DrawGizmos draws the hearing radius as a disc. Init fills the shared
 * Sensor<T> fields with defaults and a random colour. Both Sense and DrawGizmos use MountingPoint
 * when it is set and otherwise fall back to the owning GameObject's transform, so GameObject must
 * be assigned, usually by Init, before either runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioSensor : VectorSensor
{
    public Transform MountingPoint;

    public AudioSensor()
    {
    }

    public override void Init(GameObject gameObject)
    {
        Name = "Audio Sensor";
        GameObject = gameObject;
        Range = 10;
        Color = new Color(Random.value, Random.value, Random.value, 1.0f);
        AutoRun = false;
        DrawInScene = true;
    }

    public override List<Vector3> Sense()
    {
        var sensorAudio = new List<Vector3>();
        Transform baseTransform;
        if (MountingPoint != null)
        {
            baseTransform = MountingPoint;
        }
        else
        {
            baseTransform = GameObject.transform;
        }

        // Only colliders on LayerMask layers inside the sphere are considered, and each must carry
        // an Entity to go further.
        var new_targets = Physics.OverlapSphere(baseTransform.position, Range, LayerMask);

        for (int i = 0; i < new_targets.Length; i++)
        {
            Entity ent = new_targets[i].GetComponent<Entity>();
            if (ent == null)
                continue;
            AudioAspect aspect = ent.GetAspect<AudioAspect>();
            // Entities without an AudioAspect, or whose aspect is not pinging at this moment, are
            // skipped before any distance test.
            if (aspect == null || !aspect.IsPinging())
                continue;

            Debug.DrawLine(baseTransform.position, new_targets[i].gameObject.transform.position, Color);
            // Distance is measured from the owning GameObject's position. A target is kept only
            // when it is closer than its aspect's Size: with Size 5, a target 4 units away is
            // heard and one 6 units away is not.
            float targetDistance = Vector3.Distance(GameObject.transform.position, ent.transform.position);
            if (targetDistance < aspect.Size)
            {
                sensorAudio.Add(ent.transform.position);
            }
        }

        return sensorAudio;
    }

    public override void DrawGizmos()
    {
        Color oldColor = Gizmos.color;
        if (!DrawInScene)
            return;

        Gizmos.color = Color;
        Transform baseTransform;
        if (MountingPoint != null)
        {
            baseTransform = MountingPoint;
        }
        else
        {
            baseTransform = GameObject.transform;
        }
        if (baseTransform == null)
            return;
        // One-degree steps draw 360 rim segments of radius Range, plus a faint spoke from the
        // centre to each rim point.
        for (int i = 0; i<360; i++){

            var tempColor = Gizmos.color;
            tempColor.a = 1.0f;
            Gizmos.color = tempColor;

            Gizmos.DrawLine(baseTransform.position - GetPoint(baseTransform, i, 0), baseTransform.position - GetPoint(baseTransform, i + 1, 0));
            tempColor.a = 0.25f;
            Gizmos.color = tempColor;
            Gizmos.DrawLine(baseTransform.position, baseTransform.position - GetPoint(baseTransform, i, 0));
        }

        Gizmos.color = oldColor;
    }

    /// <summary>
    /// Returns a point on a flat circle of radius Range in world axes. Degree 0 gives (0, 0, Range)
    /// and degree 90 gives (Range, 0, 0); callers subtract it from the base position.
    /// </summary>
    public Vector3 GetPoint(Transform baseTransform, int degree, float diff)
    {
        var cos = Range*Mathf.Cos(degree*Mathf.Deg2Rad);
        var sin = Range * Mathf.Sin(degree * Mathf.Deg2Rad);
        var point = Vector3.one;
        point.x = sin;
        point.y = 0;
        point.z = cos;
        return point;
    }
}
