using UnityEngine;

/// <summary>
/// Point-in-mesh test by counting surface crossings along a ray.
/// </summary>
public class CollisionTest : MonoBehaviour {
    // Use this for initialization
    void Start () {		
	}
	
	// Update is called once per frame
	void Update () {
	}
	// Returns true if this object is inside a mesh
	// From http://en.wikipedia.org/wiki/Point_in_polyhedron#Ray_casting_algorithm
	
	public bool test() {
        // Fire a ray from a point high above
        Vector3 rayStart = new Vector3(0,1000,0);
        // The ray starts at a fixed world point (0,1000,0), not above the object.
        Vector3 rayEnd = transform.position;
        Vector3 rayDirection = rayEnd - rayStart;
        rayDirection.Normalize();

        // If it ends up outside, then it was outside.
        // If it ends up inside, then it was inside,
        // unless it passed through a surface. 
        int surfaces = 0; 
        Vector3 currentPosition = rayStart;
        
        bool insideSomething = false; 
        int temp = this.gameObject.layer;
        // The layer index is converted to its mask bit, and then the result is
        // inverted twice below.
        int mask = ~(1 << temp);

        // Exclude the water layer from this raycast.
        mask |= 1 << 2;
        mask = ~mask;
        // Each hit steps 0.01 units past the surface, so the same face is not hit again.
        while(currentPosition != rayEnd){
            RaycastHit hit;
            if(Physics.Linecast(currentPosition,rayEnd, out hit, mask)){
                surfaces++;
                //Update the current position and carry on.            
                currentPosition = hit.point+rayDirection/100;
            }
            else{
                currentPosition = rayEnd;
            }
        }
        // The walk back counts back-facing surfaces that the forward pass cannot detect.
        while (currentPosition != rayStart) {
            RaycastHit hit;
            if (Physics.Linecast(currentPosition, rayStart, out hit, mask)) {
                surfaces++;
                //Update the current position and carry on.            
                currentPosition = hit.point - rayDirection / 100;
            } else {
                currentPosition = rayStart;
            }
        }
        //Now Figure out the results
        if(surfaces%2==0) {
            //Even amount, so the object is outside of the mesh found.
            return false;
        } else if(surfaces%2==1){
            //Odd passes through the, the object is inside the mesh found.
            return true;
        }
        return false;
	}
}
