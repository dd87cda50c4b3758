using UnityEngine;

/*
 * This file defines a set of SurfaceFilterColumns. Columns are stacked 
 * with their bottoms aligned towards the bottom left corner of a map.
 * The top and bottom of a column represent the top and bottom of the
 * surface map, respectively.
 * 
 * When a player is snapped to a surface in the game world, we use their
 * location on the map texture (in UV coords) to determine which column to 
 * access, and what height we need to sample within that column.
 */

using System.Collections.Generic;

public static class SurfaceUtil
{
    /// <summary>
    /// Map width and height in pixels. UV coordinates are scaled by this value to get the column
    /// and pixel indices.
    /// </summary>
    private const int MAP_SIZE = 64;

    /// <summary>
    /// Keys are column indices in the range 0 to 63. Each column defaults to one type, and
    /// per-pixel exceptions override single rows of it.
    /// </summary>
    private static Dictionary<uint, SurfaceFilterColumn> mapFilters = new Dictionary<uint, SurfaceFilterColumn>
    {
        { 0u, new SurfaceFilterColumn(SurfaceType.Grass) },
        { 1u, new SurfaceFilterColumn(SurfaceType.Stone) },
        { 2u, new SurfaceFilterColumn(SurfaceType.WaterLow) },
        { 3u, new SurfaceFilterColumn(SurfaceType.Sand) },
        { 4u, new SurfaceFilterColumn(SurfaceType.Leaf) },
        { 5u, new SurfaceFilterColumn(SurfaceType.WoodSolid) },
        { 6u, new SurfaceFilterColumn(SurfaceType.Fabric) },
        { 7u, new SurfaceFilterColumn(SurfaceType.Stone).AddException(13u, SurfaceType.Snow) },
        { 12u, new SurfaceFilterColumn(SurfaceType.Mud) },
        { 13u, new SurfaceFilterColumn(SurfaceType.Mud) },
        { 14u, new SurfaceFilterColumn(SurfaceType.Fabric) },
        { 15u, new SurfaceFilterColumn(SurfaceType.HeavyMetal) },
        { 63u, new SurfaceFilterColumn(SurfaceType.Stone).AddException(4u, SurfaceType.Crystal) }
    };

    /// <summary>
    /// Determines the surface type below the given position.
    /// </summary>
    /// <param name="position">Origin of the downward ray.</param>
    /// <param name="reach">Maximum distance to look for a surface.</param>
    /// <param name="layerMask">Layers the ray may hit.</param>
    /// <returns>The surface type found, or Unknown.</returns>
    public static SurfaceType StandingOn(Vector3 position, float reach, LayerMask layerMask)
    {
        RaycastHit hit;
        if (Physics.Raycast(position, Vector3.down, out hit, reach, layerMask))
        {
            // An explicit Surface component on the hit object takes priority over the map lookup.
            Surface surface = hit.transform.GetComponent<Surface>();
            if (surface != null)
            {
                return surface.SurfaceType;
            }

            // Only mesh colliders report usable texture coordinates, so other colliders without a
            // Surface component stay Unknown.
            MeshCollider meshCollider = hit.collider as MeshCollider;
            if (meshCollider == null)
            {
                return SurfaceType.Unknown;
            }

            float u = hit.textureCoord.x;
            // V is flipped so that pixel 0 is the top row of the map, not the bottom as
            // AddException's documentation describes. With v = 1 - 0.8 = 0.2, the pixel is
            // floor(12.8) = 12.
            float v = 1f - hit.textureCoord.y;
            // Example: u = 0.99 gives floor(63.36) = column 63, the rightmost of the 64 columns; u
            // = 1.0 would give 64, which has no entry and reads as Unknown.
            uint column = (uint)Mathf.FloorToInt(u * MAP_SIZE);
            uint pixel = (uint)Mathf.FloorToInt(v * MAP_SIZE);

            // Columns 8 to 11 and 16 to 62 have no filter, so hits there fall back to Unknown
            // instead of throwing.
            if (!mapFilters.ContainsKey(column))
            {
                return SurfaceType.Unknown;
            }
            return mapFilters[column].Filter(pixel);
        }
        return SurfaceType.Unknown;
    }

    /// <summary>
    /// Same as the overload above, but hits every layer in Physics.DefaultRaycastLayers.
    /// </summary>
    public static SurfaceType StandingOn(Vector3 position, float reach)
    {
        return StandingOn(position, reach, Physics.DefaultRaycastLayers);
    }
}

/// <summary>
/// Named SurfaceFilterColumn instead of SurfaceColumn to signify that 
/// it intersects with the given SurfaceType 180 degrees out of phase.
/// </summary>
public class SurfaceFilterColumn
{
    private SurfaceType surfaceType;

    private Dictionary<uint, SurfaceType> exceptions;

    public SurfaceFilterColumn(SurfaceType surfaceType)
    {
        exceptions = new Dictionary<uint, SurfaceType>();
        this.surfaceType = surfaceType;
    }
    
    /// <summary>
    /// Default SurfaceType used to fill in this column.
    /// </summary>
    public SurfaceType SurfaceType
    {
        get { return surfaceType; }
    }

    /// <summary>
    /// Retrieves the surface type that a player is standing on when
    /// they are stepping on a particular pixel of the map.
    /// </summary>
    /// <param name="pixel">The vertical pixel offset within the column.</param>
    /// <returns>The surface type that the player is walking on.</returns>
    public SurfaceType Filter(uint pixel)
    {
        // Pixels without an exception fall back to the column's default type.
        if (exceptions.ContainsKey(pixel))
        {
            return exceptions[pixel];
        }
        return this.SurfaceType;
    }

    /// <summary>
    /// Create a new exception for a specific pixel within this column.
    /// </summary>
    /// <param name="pixel">The pixel in the column,
    /// where pixel 0 starts from the bottom of the column.</param>
    /// <param name="type">The surface type to associate with the pixel.</param>
    public SurfaceFilterColumn AddException(uint pixel, SurfaceType type)
    {
        // Dictionary.Add throws on a duplicate pixel, so each pixel can carry only one exception
        // per column.
        exceptions.Add(pixel, type);
        // Returns this so exceptions can be chained inside the mapFilters initializer.
        return this;
    }
}
