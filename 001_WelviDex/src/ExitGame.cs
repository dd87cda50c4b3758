using UnityEngine;

public class ExitGame : MonoBehaviour {
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter(Collider other)
    {
        // Only colliders tagged Player quit the application. In the editor Application.Quit does
        // nothing.
        if(other.tag == "Player")
        {
            Application.Quit();
        }
    }
}
