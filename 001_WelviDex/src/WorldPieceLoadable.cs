/*
 * Reports world loading progress by passing through WorldPiece's static total progress.
 */
using UnityEngine;

public class WorldPieceLoadable : ILoadable {

    public float Progress {
        get { return WorldPiece.TotalProgress; }
    }
}
