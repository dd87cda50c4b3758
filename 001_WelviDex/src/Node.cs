/*
 * Stores objects in a region-based tree over the XZ plane: each node covers an axis-aligned box,
 * keeps the objects that don't fit wholly inside one of its quarters, and splits into four
 * children once it overflows. Insert pushes each object down to the deepest node whose quarter
 * fully contains its bounds. The Retrieve methods walk down only into quarters touched by a query
 * box or circle and gather nodes or objects children-first. Split, Insert and both GetIndex
 * overloads must agree on which side of the center counts as each quarter, because the child array
 * is indexed by those constants.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Node<T> where T:IQuadTreeObject
{
    /// <summary>
    /// Child slots in the nodes array: 'top' here means lower z than the center and 'right' means x
    /// at or above the center, matching Split and both GetIndex overloads.
    /// </summary>
    const int TOP_RIGHT = 0;
    const int TOP_LEFT = 1;
    const int BOT_LEFT = 2;
    const int BOT_RIGHT = 3;

    /// <summary>
    /// Split limits copied into every child: a node splits only while level &lt; maxLevels and its
    /// own list holds more than maxObjects.
    /// </summary>
    int maxLevels;
    int maxObjects;
    readonly int level;
    /// <summary>
    /// Either all four slots are null (a leaf) or Split has filled all four, so checking nodes[0]
    /// is enough to tell whether this node has children.
    /// </summary>
    readonly Node<T>[] nodes;
    /// <summary>
    /// Objects that straddle a center line of this node, or that were added while it was a leaf or
    /// already at maxLevels.
    /// </summary>
    readonly List<T> objects;
    Bounds bounds;
    bool active;


    public Node( int level, int maxLevels, int maxObjects, Bounds bounds ) {
        this.level = level;
        this.bounds = bounds;
        this.maxLevels = maxLevels;
        this.maxObjects = maxObjects;
        nodes = new Node<T>[4];
        objects = new List<T>();
    }

    public Bounds Bounds { get { return bounds; } }
    public List<T> Objects { get { return objects; } }
    public int Level { get { return level; } }

    public bool Active{
        get{ return active; }
        // Only a real change runs the callbacks, so setting the same value twice doesn't call
        // Activate or Inactivate again; only objects held directly by this node are notified, not
        // those in child nodes.
        set{
            if (active != value)
            {
                active = value;
                if (active)
                {
                    for (int i=0;i<objects.Count;i++)
                    {
                        objects[i].Activate();
                    }
                }
                else{
                    for(int i=0;i<objects.Count;i++){
                        objects[i].Inactivate();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Descends first: if children exist and the object's bounds fit wholly in one quarter, that
    /// child takes it and this node stores nothing.
    /// </summary>
    public void Insert( T quadtreeObject ) {
        if (nodes[0] != null)
        {
            int index = GetIndex(quadtreeObject.Bounds);
            if ( index != -1 ) {
                nodes[ index ].Insert( quadtreeObject );
                return;
            }
        }

        // Reached when this node is a leaf or the object straddles a center line.
        objects.Add (quadtreeObject);

        // The overflow test uses the count after adding, so with maxObjects 4 the fifth object
        // triggers a split; at maxLevels the list just keeps growing.
        if( objects.Count > maxObjects && level < maxLevels ){

            if( nodes[0] == null )
                Split();

            // Redistributes every object held here, not just the new one; i advances only when an
            // object stays, because RemoveAt shifts the next item into slot i. Straddling objects
            // stay, so the count can remain above maxObjects and later inserts repeat this pass.
            int i = 0;
            while (i < objects.Count)
            {
                var index = GetIndex(objects[i].Bounds);
                if (index != -1 ) {
                    var t = objects[i];
                    nodes[index].Insert(t);
                    objects.RemoveAt(i);
                }
                else
                {
                    i++;
                }

            }
        }
    }

    /// <summary>
    /// Collects nodes whose box overlaps a circle of the given radius in the XZ plane, children
    /// before their parent. Only the root tests its own box; each child is tested before the
    /// recursion, so every node added overlaps the circle.
    /// </summary>
    public void RetrieveNodeSpherical(List<Node<T>> returnNodes, Vector3 position, float radius)
    {
        if (Level == 0 && !QuadtreeUtility.Intersects(position, radius, Bounds))
        {
            return;
        }

        if (nodes[0] != null)
        {
            if (QuadtreeUtility.Intersects(position, radius, nodes[TOP_RIGHT].Bounds))
                nodes[TOP_RIGHT].RetrieveNodeSpherical(returnNodes, position, radius);

            if (QuadtreeUtility.Intersects(position, radius, nodes[TOP_LEFT].Bounds))
                nodes[TOP_LEFT].RetrieveNodeSpherical(returnNodes, position, radius);

            if (QuadtreeUtility.Intersects(position, radius, nodes[BOT_LEFT].Bounds))
                nodes[BOT_LEFT].RetrieveNodeSpherical(returnNodes, position, radius);

            if (QuadtreeUtility.Intersects(position, radius, nodes[BOT_RIGHT].Bounds))
                nodes[BOT_RIGHT].RetrieveNodeSpherical(returnNodes, position, radius);
        }
        // Added after its children, so the list ends with the shallowest node reached.
        returnNodes.Add(this);
    }

    /// <summary>
    /// Collects this node and every descendant in a quarter that the query box touches, children
    /// before parent; this node's own box is not tested against the query, so the node itself is
    /// always added.
    /// </summary>
    public void RetrieveNode(List<Node<T>> returnNodes, Bounds bounds)
    {
        if( nodes[0] != null ){
            // Corners of the query box in XZ; the quarters an axis-aligned box touches are exactly
            // the quarters of its four corners, so GetIndex on each corner finds every child to
            // visit.
            var tr = bounds.center + new Vector3( -bounds.extents.x, 0,-bounds.extents.z );
            var tl = bounds.center + new Vector3( -bounds.extents.x, 0, bounds.extents.z );
            var br = bounds.center + new Vector3(  bounds.extents.x, 0,-bounds.extents.z );
            var bl = bounds.center + new Vector3(  bounds.extents.x, 0, bounds.extents.z );
            var trIndex = GetIndex( tr );
            var tlIndex = GetIndex( tl );
            // Setting repeats to -1 visits each child once; for example, a query inside one
            // quarter gives four equal indices and only the first survives.
            if( tlIndex == trIndex )
                tlIndex = -1;
            var brIndex = GetIndex( br );
            if( brIndex == tlIndex || brIndex == trIndex )
                brIndex = -1;
            var blIndex = GetIndex( bl );
            if( blIndex == brIndex || blIndex == tlIndex || blIndex == trIndex )
                blIndex = -1;

            if (trIndex != -1)
            {
                nodes[trIndex].RetrieveNode(returnNodes, bounds);
            }
            if (tlIndex != -1)
            {
                nodes[tlIndex].RetrieveNode(returnNodes, bounds);
            }
            if (brIndex != -1)
            {
                nodes[brIndex].RetrieveNode(returnNodes, bounds);
            }
            if (blIndex != -1)
            {
                nodes[blIndex].RetrieveNode(returnNodes, bounds);
            }
        }
        returnNodes.Add( this );
    }

    // retrieves original objects
    // returns a list of quadtree objects, with no duplicates
    public void Retrieve( List<T> returnObjects, Bounds bounds ) {

        // there are child nodes. return the children as well
        if( nodes[0] != null ){
            // Same corner test as RetrieveNode; because Insert keeps each object in exactly one
            // node and each child is visited at most once, no object is added twice.
            var tr = bounds.center + new Vector3( -bounds.extents.x, 0,-bounds.extents.z );
            var tl = bounds.center + new Vector3( -bounds.extents.x, 0, bounds.extents.z );
            var br = bounds.center + new Vector3(  bounds.extents.x, 0,-bounds.extents.z );
            var bl = bounds.center + new Vector3(  bounds.extents.x, 0, bounds.extents.z );
            var trIndex = GetIndex( tr );
            var tlIndex = GetIndex( tl );
            if( tlIndex == trIndex )
                tlIndex = -1;
            var brIndex = GetIndex( br );
            if( brIndex == tlIndex || brIndex == trIndex )
                brIndex = -1;
            var blIndex = GetIndex( bl );
            if( blIndex == brIndex || blIndex == tlIndex || blIndex == trIndex )
                blIndex = -1;

            if (trIndex != -1)
            {
                nodes[trIndex].Retrieve(returnObjects, bounds);
            }
            if (tlIndex != -1)
            {
                nodes[tlIndex].Retrieve(returnObjects, bounds);
            }
            if (brIndex != -1)
            {
                nodes[brIndex].Retrieve(returnObjects, bounds);
            }
            if (blIndex != -1)
            {
                nodes[blIndex].Retrieve(returnObjects, bounds);
            }
        }
        // Objects held here are added whether or not they overlap the query, so callers get
        // candidates that may lie outside the box.
        returnObjects.AddRange( objects );
    }
    /// <summary>
    /// Detaches the whole subtree depth first by nulling each child slot; only the nodes array is
    /// touched, so objects listed in this node stay.
    /// </summary>
    public void Clear() {
        for( int i = 0; i < nodes.Length; i++ ){
            if( nodes[i] != null ){
                nodes[i].Clear();
                nodes[i] = null;
            }
        }
    }

    /// <summary>
    /// Child boxes are a quarter of this one: Bounds takes a full size, so passing this node's
    /// extents as the size gives children half the extents, centered half an extent from the
    /// middle. For example, center (0,0,0) with extents (4,0,4) gives children of size 4 centered
    /// at (±2,0,±2); y is set to 0 because only x and z take part in indexing.
    /// </summary>
    void Split() {
        float subW = bounds.extents.x;
        float subH = bounds.extents.z;
        float x = bounds.center.x - subW * 0.5f;
        float y = bounds.center.z - subH * 0.5f;

        var subSize = new Vector3 (subW, 0, subH);
        nodes[TOP_RIGHT] = new Node<T>(level + 1 , maxLevels, maxObjects, new Bounds(new Vector3(x + subW, 0, y ), subSize ));
        nodes[TOP_LEFT] = new Node<T>(level + 1 , maxLevels, maxObjects, new Bounds(new Vector3(x, 0, y ), subSize ));
        nodes[BOT_LEFT] = new Node<T>(level + 1 , maxLevels, maxObjects, new Bounds(new Vector3(x, 0, y + subH), subSize));
        nodes[BOT_RIGHT] = new Node<T>(level + 1 , maxLevels, maxObjects, new Bounds(new Vector3(x + subW, 0, y + subH), subSize));
    }

    /// <summary>
    /// Point overload: every non-NaN point gets one of the four quarters, and points on a center
    /// line go to the right or bottom side.
    /// </summary>
    int GetIndex( Vector3 position ) {
        int index = -1;
        float midX = bounds.center.x;
        float midZ = bounds.center.z;

        bool topQuadrant = (position.z < midZ);
        bool bottomQuadrant = (position.z >= midZ);

        bool leftQuadrant = (position.x < midX);
        bool rightQuadrant = (position.x >= midX);

        if (leftQuadrant)
        {
            if (topQuadrant)
            {
                index = TOP_LEFT;
            }
            else if (bottomQuadrant)
            {
                index = BOT_LEFT;
            }
        }
        else if (rightQuadrant)
        {
            if (topQuadrant)
            {
                index = TOP_RIGHT;
            }
            else if (bottomQuadrant)
            {
                index = BOT_RIGHT;
            }
        }
        return index;
    }

    /// <summary>
    /// Returns a quarter only when the whole box lies on one side of both center lines. With center
    /// x 0, a box at x -2 with extent 1 spans -3..-1 and fits left, while one at x -0.5 spans
    /// -1.5..0.5 and yields -1, so Insert keeps it in this node.
    /// </summary>
    int GetIndex( Bounds bounds ) {
        int index = -1;

        float verticalMidpoint = this.bounds.center.x;
        float horizontalMidpoint = this.bounds.center.z;

        bool topQuadrant = ((bounds.center.z < horizontalMidpoint) && (bounds.center.z
            + bounds.extents.z < horizontalMidpoint));
        bool bottomQuadrant = ((bounds.center.z >= horizontalMidpoint) && (bounds.center.z
            - bounds.extents.z >= horizontalMidpoint));

        // Object can completely fit within the left quadrants
        bool leftQuadrant = ((bounds.center.x < verticalMidpoint) && (bounds.center.x 
            + bounds.extents.x < verticalMidpoint));
        // Object can completely fit within the right quadrants
        bool rightQuadrant = ((bounds.center.x >= verticalMidpoint) && (bounds.center.x
            - bounds.extents.x >= verticalMidpoint));

        if (leftQuadrant)
        {
            if (topQuadrant)
            {
                index = TOP_LEFT;
            }
            else if (bottomQuadrant)
            {
                index = BOT_LEFT;
            }
        }
        else if (rightQuadrant )
        {
            if (topQuadrant)
            {
                index = TOP_RIGHT;
            }
            else if (bottomQuadrant)
            {
                index = BOT_RIGHT;
            }
        }

        return index;
    }
  
    /// <summary>
    /// Builds a fresh list at every level and returns the subtree children-first, with this node
    /// last.
    /// </summary>
    public List<Node<T>> GetAllNodes()
    {
        List<Node<T>> lists = new List<Node<T>>();
        for (int i = 0, c = nodes.Length; i < c; i++)
        {
            if (nodes[i] != null)
            {
                lists.AddRange(nodes[i].GetAllNodes());
            }
        }
        lists.Add(this);
        return lists;
    }
}
