/*
 * Makes this object a member of each WorldPiece whose Bounds meet a box of the set size around it,
 * and removes that membership once the piece no longer meets a larger padded box, so
 * WorldPiece.Update activates the pieces near it. The gap between the two boxes stops a loader on
 * a border from toggling membership every frame. Entry checks cover ten steps per frame in
 * round-robin order, while exit checks run every third frame over current memberships.
 */
using System.Collections.Generic;

using UnityEngine;

using WelviDex.Logger;

using Debug = UnityEngine.Debug;

public class WorldPieceLoader : MonoBehaviour, IWorldMember
{
    [SerializeField]
    private Vector3 size;

    [SerializeField, Range(0f, 1f)]
    private float unloadPadding;

    private Transform cachedTransform;

    private const int UPDATES_PER_FRAME = 10;
    private int currentUpdateIndex;
    private List<WorldPiece> memberOf;

    public Bounds LoadBounds { get { return new Bounds(CachedTransform.position, size); } }
    /// <summary>
    /// Padding is kept in [0, 1]; for example, size (10, 10, 10) with padding 0.5 gives (15, 15,
    /// 15) around the same centre.
    /// </summary>
    public Bounds UnloadBounds { get { return new Bounds(CachedTransform.position, size * (1f + unloadPadding)); } }

    public Transform CachedTransform { get { return cachedTransform; } }

    private void Awake()
    {
        memberOf = new List<WorldPiece>();

        cachedTransform = this.transform;
    }

    private void Update()
    {
        var allWorldPieces = WorldPiece.All;
        if (allWorldPieces.Count > 0)
        {
            // Mathf.Repeat wraps the index, e.g. from 3 to 0 with 4 pieces. With 25 pieces a full
            // pass takes three frames; with fewer than ten, pieces are visited more than once per
            // frame and the Contains check skips those already joined.
            for (int i = 0, updates = UPDATES_PER_FRAME; i < updates; i++)
            {
                // [0, x.Count) 
                currentUpdateIndex = (int)Mathf.Repeat(currentUpdateIndex + 1, allWorldPieces.Count);

                var workingWorldPiece = allWorldPieces[currentUpdateIndex];
                if (memberOf.Contains(workingWorldPiece))
                {
                    continue;
                }

                if (workingWorldPiece.Bounds.Intersects(LoadBounds))
                {
                    workingWorldPiece.RegisterMember(this);
                    memberOf.Add(workingWorldPiece);
                }
            }
        }

        // Check for unload much less importantly. Some reason there are frame rate spikes when Loading->UnLoading
        if (Time.frameCount % 3 != 0)
        {
            return;
        }
        // Walks backwards so that removals do not skip entries.
        for (int i = memberOf.Count - 1; i >= 0; --i)
        {
            var workingWorldPiece = memberOf[i];
            if (!workingWorldPiece.Bounds.Intersects(UnloadBounds))
            {
                workingWorldPiece.UnregisterMember(this);
                memberOf.Remove(workingWorldPiece);
            }
        }
    }

    void OnDrawGizmos()
    {
        var oldColor = Gizmos.color;

        Gizmos.color = Color.green.Alpha(0.3f);
        Gizmos.DrawWireCube(LoadBounds.center, LoadBounds.size);

        Gizmos.color = Color.red.Alpha(0.3f);
        Gizmos.DrawWireCube(UnloadBounds.center, UnloadBounds.size);

        Gizmos.color = oldColor;
    }

    void OnDrawGizmosSelected()
    {
        var oldColor = Gizmos.color;

        Gizmos.color = Color.green.Alpha(0.8f);
        Gizmos.DrawWireCube(LoadBounds.center, LoadBounds.size);

        Gizmos.color = Color.red.Alpha(0.8f);
        Gizmos.DrawWireCube(UnloadBounds.center, UnloadBounds.size);

        Gizmos.color = oldColor;
    }
}
