using UnityEngine;

public class destroyInBuild : MonoBehaviour {

	// Use this for initialization
	void Awake()
	{
		// Objects with this script exist only while running in the editor; in a built player they
		// are removed before Start runs.
		if (!Application.isEditor)
		{
			Destroy(this.gameObject);
		}
	}
}
