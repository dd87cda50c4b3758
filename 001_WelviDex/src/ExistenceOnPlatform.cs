using UnityEngine;

/// <summary>
/// A component that will destroy its game object on platforms other then those specified in it.
/// </summary>
public class ExistenceOnPlatform : MonoBehaviour
{
	// The platforms that this object is allowed to exist on.
	// Defaults to only Xbox One.
	public RuntimePlatform[] platformsToExistOn = new RuntimePlatform[]{ RuntimePlatform.XboxOne };

	private void Awake()
	{
		// An empty platform list means the object exists on no platform and is always destroyed.
		for (int i = 0; i < platformsToExistOn.Length; i++)
		{
			if (platformsToExistOn[i] == Application.platform)
			{
				return;
			}
		}

		// Current platform is not any of our given platforms, destroy this object
		Destroy(gameObject);
	}
}
