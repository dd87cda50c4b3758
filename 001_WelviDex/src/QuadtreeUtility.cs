/*
 * Tests a circle in the XZ plane against a box's XZ footprint, ignoring y.
 */
using UnityEngine;

public static class QuadtreeUtility{

	public static bool Intersects( Vector3 position, float radius, Bounds rect ){
        Vector2 circleDistance = new Vector2(Mathf.Abs(position.x - rect.center.x), Mathf.Abs(position.z - rect.center.z));

        if (circleDistance.x > (rect.extents.x + radius)) { return false; }
        if (circleDistance.y > (rect.extents.z + radius)) { return false; }

        // Past the bounding test, a center within the box's span on either axis means overlap;
        // otherwise only the nearest corner can touch. For example, with box extents (1,1) and the
        // circle at (2,2), the corner distance squared is 2, so radius 1 misses and radius 1.5
        // (2.25) hits.
        if (circleDistance.x <= (rect.extents.x)) { return true; }
        if (circleDistance.y <= (rect.extents.z)) { return true; }

        var cornerDistance_sq = (circleDistance.x - rect.extents.x) * (circleDistance.x - rect.extents.x) +
                             (circleDistance.y - rect.extents.z) * (circleDistance.y - rect.extents.z);

        return (cornerDistance_sq <= (radius * radius));
       
	}

}
