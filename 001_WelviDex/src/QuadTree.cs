/*
 * Wraps a root Node with a lock so that inserts, queries and clears on the tree run one at a time,
 * and exposes the root's walks as methods. Query results come back in two lists owned by the tree,
 * one for objects and one for nodes, and each call clears and refills them.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuadTree<T> where T: IQuadTreeObject
{
    readonly Node<T> root;
    object lockObject;

    // holder
    List<T> retrieval;
    /// <summary>
    /// Shared by RetrieveNodes and RetrieveNodesSpherical, so calling one replaces the result that
    /// the caller got from the other.
    /// </summary>
    List<Node<T>> nodeRetrieval;

    public QuadTree( Bounds bounds, int maxLevels, int maxObjects ) {
        root = new Node<T>(0, maxLevels, maxObjects, bounds);
        retrieval = new List<T> (500);
        // These are only initial capacities; the lists grow as needed.
        nodeRetrieval = new List<Node<T>>(4 * maxLevels);
        lockObject = new object ();
    }

    public QuadTree( Bounds bounds, int maxLevels, int maxObjects, IList<T> quadTreeObjects ) {
        root = new Node<T>(0, maxLevels, maxObjects, bounds);
        retrieval = new List<T> (500);
        nodeRetrieval = new List<Node<T>>(4 * maxLevels);
        lockObject = new object ();

        Insert (quadTreeObjects);
    }

    public void Insert( IList<T> quadTreeObjects )
    {
        lock (lockObject){
            
            for (int i = 0; i < quadTreeObjects.Count; i++)
            {

                root.Insert(quadTreeObjects[i]);
            }
        }
    }

    public void Insert( T quadtreeObject ) {
        lock (lockObject){
            root.Insert(quadtreeObject);
        }
    }

    /// <summary>
    /// Returns the tree's own list, not a copy, so its contents hold only until the next Retrieve.
    /// </summary>
    public List<T> Retrieve( Bounds bounds ) {
        retrieval.Clear ();
        lock (lockObject) {
            root.Retrieve (retrieval, bounds);
        }
        return retrieval;
    }

    public List<Node<T>> RetrieveNodes( Bounds bounds ) {
        nodeRetrieval.Clear ();
        lock (lockObject) {
            root.RetrieveNode (nodeRetrieval, bounds);
        }
        return nodeRetrieval;
    }

    public List<Node<T>> RetrieveNodesSpherical( Vector3 position, float radius )
    {
        nodeRetrieval.Clear();
        lock (lockObject)
        {
            root.RetrieveNodeSpherical(nodeRetrieval, position, radius);
        }
        return nodeRetrieval;         
    }

    public void Clear() {
        lock (lockObject) {
            root.Clear ();
        }
    }

    /// <summary>
    /// Unlike the queries, this returns a newly built list on every call.
    /// </summary>
    public List<Node<T>> GetAllNodes()
    {
        lock (lockObject)
        {
            return root.GetAllNodes();
        }
    }

}
