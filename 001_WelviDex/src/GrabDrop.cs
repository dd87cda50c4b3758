using UnityEngine;

/// <summary>
/// Grabs a collider tagged "Interact" on mouse press, moves it toward the point under the cursor
/// raised by 6.75 units, and drops it there when the button is released.
/// </summary>
public class GrabDrop : MonoBehaviour
{
    RaycastHit hit;
    Ray ray;
    public Camera cam;
    GameObject activeobject;
    public bool grabing;

    public float speed = 1.0f;
    // Use this for initialization
    void Start()
    {
        cam = GetComponent<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        ray = cam.ScreenPointToRay(Input.mousePosition);
        // Grab and move are handled only while the ray hits something; a release over empty space
        // drops the object where it is.
        if (Physics.Raycast(ray, out hit))
        {
            if (Input.GetKeyDown(KeyCode.Mouse0) && hit.collider.tag == "Interact")
            {

                activeobject = hit.collider.gameObject;
                // Layer 2 is Unity's Ignore Raycast layer, so the held object does not block the
                // ray that places it.
                activeobject.layer = 2;
                grabing = true;
            }
            if (grabing)
            {
                activeobject.transform.position = Vector3.MoveTowards(activeobject.transform.position,
                                                                      (hit.point + new Vector3(0, 6.75f, 0)), 
                                                                      speed * TimeManager.GlobalDeltaTime);
                if (Input.GetKeyUp(KeyCode.Mouse0))
                {
                    // On release it snaps to the hit point without the 6.75 lift, then moves back
                    // to the Default layer.
                    activeobject.transform.position = hit.point;
                    activeobject.layer = 0;
                    activeobject = null;
                    grabing = false;
                }

            }
        }
        else if (grabing && Input.GetKeyUp(KeyCode.Mouse0))
        {
            activeobject.layer = 0;
            activeobject = null;
            grabing = false;
        }
    }
}
