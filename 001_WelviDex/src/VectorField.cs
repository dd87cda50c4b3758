/*
 * Builds a regular 3D grid of points, each holding a position and a velocity. The grid fills the
 * box of the given size centered on this object, with resolution cells per unit on each axis.
 * Awake creates the grid once, so size and resolution must be set before it runs. Other components
 * then change point velocities through Points and look up the cell for a world position. In the
 * editor, gizmos draw a preview of the layout; during play they draw the live velocities.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using WelviDex.Extensions;

public class VectorField : MonoBehaviour {
    
    public Vector3 size;
    public Vector3 resolution;
    public Vector3 initialVelocity;

    /// <summary>
    /// Cell counts per axis are truncated: size 10 at resolution 1.5 gives 15 rows, and size 3 at
    /// 0.5 gives 1.5, floored to 1.
    /// </summary>
    public int Rows { get { return Mathf.FloorToInt(size.x * resolution.x); } }
    public int Columns { get { return Mathf.FloorToInt(size.y * resolution.y); } }
    public int Layers { get { return Mathf.FloorToInt(size.z * resolution.z); } }
    public int Total { get { return Rows * Columns * Layers; } }
    /// <summary>
    /// The list is read-only, but points are reference objects, so callers can still change their
    /// velocities.
    /// </summary>
    public System.Collections.ObjectModel.ReadOnlyCollection<VectorFieldPoint> Points { get { return field.AsReadOnly(); } }
    
    private List<VectorFieldPoint> field;

	void Awake () {

        VectorFieldPoint[] points = new VectorFieldPoint[Total];

        // Cell edge length is the whole size divided by the floored count, so a cell can be larger
        // than 1/resolution.
        float rW = size.x / Rows;
        float rC = size.y / Columns;
        float rL = size.z / Layers;

        Vector3 delta = new Vector3(rW, rC, rL);

        for (int x = 0; x < Rows; x++) {
            for (int y = 0; y < Columns; y++) {
                for (int z = 0; z < Layers; z++) {
                    int index = ThreeDToOneD(x, y, z);

                    // Cell centers start at the box's minimum corner, move half a cell inward,
                    // then step one cell per index. With size.x 4 and 4 rows, the x offsets are
                    // -1.5, -0.5, 0.5 and 1.5 from the object.
                    Vector3 point = (transform.position - size * 0.5f + delta * 0.5f) + Vector3.Scale(delta, new Vector3(x, y, z));
                    Vector3 velocity = initialVelocity;

                    points[index] = new VectorFieldPoint(point, velocity);
                }
            }
        }
        field = new List<VectorFieldPoint>(points);

    }

    public VectorFieldPoint GetClosestFieldPoint(Vector3 worldPosition) {
        int index = WorldPositionToIndex(worldPosition);
        return field[index];
    }

    public bool IsInField(Vector3 worldPosition) {
        Vector3 direction = worldPosition - transform.position;
        // Checks each offset against the half-extent on that axis.
        return (Mathf.Abs(direction.x) < size.x * 0.5f && Mathf.Abs(direction.y) < size.y * 0.5f && Mathf.Abs(direction.z) < size.z * 0.5f);
    }

    private int WorldPositionToIndex(Vector3 worldPosition) {
        float rW = size.x / Rows;
        float rC = size.y / Columns;
        float rL = size.z / Layers;

        // Converts the position into this object's local space, then shifts it so the box's
        // minimum corner sits at zero.
        Vector3 d = ((size * 0.5f) + transform.WorldToLocal(worldPosition,TransformType.Point));

        // Abs turns offsets below the minimum corner into positive cell indices instead of
        // negative ones.
        int _x = Mathf.FloorToInt(Mathf.Abs(d.x / rW));
        int _y = Mathf.FloorToInt(Mathf.Abs(d.y / rC));
        int _z = Mathf.FloorToInt(Mathf.Abs(d.z / rL));

        // Clamping the flat index to the list bounds means any position, even outside the box,
        // returns some point.
        return Clamp(ThreeDToOneD(_x, _y, _z), 0, field.Count - 1);
    }

    private int Clamp(int value, int min, int max) {
        if (value > max) return max;
        if (value < min) return min;
        return value;
    }

    /// <summary>
    /// Flattens with x varying fastest, then y, then z. With 4 rows and 3 columns, (1, 2, 1) gives
    /// 1 + 4 * (2 + 3 * 1) = 21.
    /// </summary>
    private int ThreeDToOneD(int x, int y, int z) {
        return x + Rows * (y + Columns * z);
    }

    private void OneDToThreeD(int index, out int x, out int y, out int z) {
        z = index % Layers;
        y = (index / Layers) % Columns;
        x = index / (Columns * Layers);
    }

    /// <summary>
    /// Before play the point list does not exist yet, so the editor draws a computed layout
    /// instead.
    /// </summary>
    void OnDrawGizmos() {
        if (!Application.isPlaying) {
            ShowPreview();
        } else {
            ShowField();
        }
    }

    private void ShowField() {
        Gizmos.color = new Color(1, 1, 1, .125f);
        Gizmos.DrawWireCube(transform.position, size);

        // Velocities are scaled down to a tenth so the rays stay short compared with the grid.
        float scalar = 0.1f;

        for (int w = 0; w < field.Count; w++) {
            int x, y, z; OneDToThreeD(w, out x, out y, out z);
            VectorFieldPoint point = field[w];
            Gizmos.DrawRay(point.Point, point.Velocity * scalar);
        }
        Gizmos.color = Color.white;
    }

    private void ShowPreview() {

        Gizmos.color = new Color(1, 1, 1, .25f); Gizmos.DrawWireCube(transform.position, size); Gizmos.color = Color.white;        

        float rW = size.x / Rows;
        float rC = size.y / Columns;
        float rL = size.z / Layers;

        Vector3 delta = new Vector3(rW, rC, rL);
        float scalar = 0.1f;

        for (int x = 0; x < Rows; x++) {
            for (int y = 0; y < Columns; y++) {
                for (int z = 0; z < Layers; z++) {

                    Vector3 point = (transform.position - size * 0.5f + delta * 0.5f) + Vector3.Scale(delta, new Vector3(x, y, z));
                    // Preview rays point each cell toward the field's center; they show the layout
                    // only, not the stored velocities.
                    Vector3 velocity = Vector3.Normalize((transform.position - point));

                    Gizmos.DrawRay(point, velocity * scalar);
                }
            }
        }
        Gizmos.color = Color.white;
    }
}
