/*
 * On start, destroys its own game object unless the active scene's name equals sceneName.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class frostEffectDestroyer : MonoBehaviour {


    [SerializeField]
    private string sceneName;

    private Scene scene;

	// Use this for initialization
	void Start () {
        scene = SceneManager.GetActiveScene();
        if (scene.name != sceneName)
        {
            Destroy(gameObject);
        }
    }
}
