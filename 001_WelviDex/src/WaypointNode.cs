/*
 * Node in a directed waypoint graph that lists its incoming (From) and outgoing (To) neighbours
 * and can be reserved by one owner at a time. ConnectTo and ConnectFrom each add one direction on
 * this node only and skip duplicates. Linking A to B on both sides therefore needs A.ConnectTo(B)
 * and B.ConnectFrom(A). Claim and Release implement the reservation: a claim holds until the same
 * owner releases it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class WaypointNode : ScriptableObject {

    [SerializeField]
    private WaypointNetwork network;

    [SerializeField]
    private Vector3 position;

    [SerializeField]
    private List<WaypointNode> from = new List<WaypointNode>();

    [SerializeField]
    private List<WaypointNode> to = new List<WaypointNode>();

    /// <summary>
    /// Any non-null value counts as a claim, and IsClaimed reads only this field.
    /// </summary>
    [SerializeField]
    private object claimedBy;

    public bool IsClaimed {
        get { return claimedBy != null; }
    }

    public WaypointNetwork Network {
        get { return network; }
    }

    public Vector3 Position {
        get { return position; }
        set { position = value; }
    }

    public List<WaypointNode> From {
        get { return from; }
        set { from = value; }
    }

    public List<WaypointNode> To {
        get { return to; }
        set { to = value; }
    }

    /// <summary>
    /// Removes the node from this node's lists only; the other node still lists this one.
    /// </summary>
    public void Disconnect(WaypointNode node) {
        if (from.Contains(node)) {
            from.Remove(node);
        }

        if (to.Contains(node)) {
            to.Remove(node);
        }
    }

    /// <summary>
    /// Edits only the neighbours' lists, removing this node from them; this node's own from and to
    /// lists keep their entries.
    /// </summary>
    public void DisconnectAll() {
        foreach (WaypointNode f in from) {
            f.to.Remove(this);
        }

        foreach (WaypointNode t in to) {
            t.from.Remove(this);
        }
    }

    public void ConnectTo(WaypointNode node) {
        if (to.Contains(node)) return;
        to.Add(node);
    }

    public void ConnectFrom(WaypointNode node) {
        if (from.Contains(node)) return;
        from.Add(node);
    }

    public bool Claim(object owner) {
        if (IsClaimed) return false;
        claimedBy = owner;
        return true;
    }

    public bool Release(object owner) {
        // Compares owners by reference, so only the exact object that claimed can release.
        if (!IsClaimed || claimedBy != owner) return false;
        claimedBy = null;
        return true;
    }
}
