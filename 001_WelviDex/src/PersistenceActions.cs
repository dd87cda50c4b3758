/*
 * Resolves the registered IStorage in Start and forwards Save to it, so Save needs Start to have
 * run first.
 */
using WelviDex.Storage;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PersistenceActions : MonoBehaviour
{
	private IStorage storage;

	#region Unity Callbacks

	private void Start ()
	{
		storage = ServiceLocator.Resolve<IStorage>();
	}

	#endregion

	public void Save ()
	{
        storage.Save();
	}
}
