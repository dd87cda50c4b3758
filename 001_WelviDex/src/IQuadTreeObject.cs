using UnityEngine;

/// <summary>
/// An object a quadtree holds by its bounds; activated when a locator comes near, inactivated when
/// it leaves (the calls may come from the tree's worker thread).
/// </summary>
public interface IQuadTreeObject
{
    Bounds Bounds { get; }

    void Activate();

    void Inactivate();
}
