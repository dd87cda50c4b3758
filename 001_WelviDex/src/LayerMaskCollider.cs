using UnityEngine;

/// <summary>
/// Base class that fires enter, stay and exit callbacks from a per-frame point-in-mesh test.
/// </summary>
public class LayerMaskCollider : MonoBehaviour {
    #region Fields
    /// <summary>
    /// -5 is every bit except layer 2.
    /// </summary>
    [SerializeField]
    private LayerMask mask = -5;

    private bool insideLastFrame;
    #endregion

    #region Methods
    protected virtual void Update() {
        // The ray test runs every frame, and its cost grows with the number of surfaces crossed.
        bool test = Test(mask);

        // Exactly one callback per frame: OnEnter on the first frame inside, OnStay after that,
        // and OnExit on the first frame outside.
        if(test) {
            if(!insideLastFrame) {
                OnEnter();
            } else {
                OnStay();
            }
        } else {
            if(insideLastFrame) {
                OnExit();
            }
        }


        insideLastFrame = test;
    }

    protected virtual void OnEnter() {

    }

    protected virtual void OnStay() {

    }

    protected virtual void OnExit() {

    }
    #endregion

    #region CollisionTest
    // Returns true if this object is inside a mesh
    // From http://en.wikipedia.org/wiki/Point_in_polyhedron#Ray_casting_algorithm
    bool Test(int layerMask) {
        // Fire a ray from a point high above
        Vector3 rayStart = transform.position + new Vector3(0, 3000, 0);
        Vector3 rayEnd = transform.position;
        Vector3 rayDirection = rayEnd - rayStart;
        rayDirection.Normalize();

        // If it ends up outside, then it was outside.
        // If it ends up inside, then it was inside,
        // unless it passed through a surface. 
        int surfaces = 0;
        Vector3 currentPosition = rayStart;
        // Loop back and forth looking for surfaces, until you cant find
        // anymore in any direction.
        while (currentPosition != rayEnd) {
            RaycastHit hit;
            if (Physics.Linecast(currentPosition, rayEnd, out hit, layerMask)) {
                surfaces++;
                //Update the current position and carry on.            
                currentPosition = hit.point + rayDirection / 100;
            } else {
                currentPosition = rayEnd;
            }
        }

        // Crossings from inside faces show up only on the return pass, so both passes are summed.
        while (currentPosition != rayStart) {
            RaycastHit hit;
            if (Physics.Linecast(currentPosition, rayStart, out hit, layerMask)) {
                surfaces++;
                //Update the current position and carry on.            
                currentPosition = hit.point - rayDirection / 100;
            } else {
                currentPosition = rayStart;
            }
        }
        //Now Figure out the results
        if (surfaces % 2 == 0) {
            //Even amount, so the object is outside of the mesh found.
            return false;
        } else if (surfaces % 2 == 1) {
            //Odd passes through the, the object is inside the mesh found.
            return true;
        }
        return false;
    }
    #endregion
}
