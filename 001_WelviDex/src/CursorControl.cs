using UnityEngine;

/// <summary>
/// Applies the configured lock mode and visibility to the cursor on awake.
/// </summary>
public class CursorControl : MonoBehaviour
{
    
	[SerializeField]
	private bool visible;

	[SerializeField]
	private CursorLockMode lockMode;

	// Use this for initialization
	private void Awake ()
    {
	    // Applied in Awake so the cursor state is set before any Start method runs.
	    Cursor.lockState = lockMode;
		Cursor.visible = visible;
	}
}
