/*
 * Pressing P saves a screenshot at nine times the screen resolution to a fixed file path, with
 * Time.time in the file name.
 */
using UnityEngine;

public class RenderHighResImage : MonoBehaviour {
	void Start () {
	}
	void Update () {
        if(Input.GetKeyDown(KeyCode.P))
        {
            Application.CaptureScreenshot("C:\\Users\\Sam Example\\Desktop\\HighRes_" + Time.time.ToString() + ".png", 9);
        }
	}
}
