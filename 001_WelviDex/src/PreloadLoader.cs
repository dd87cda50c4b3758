/*
 * Hides the cursor, waits three seconds, then asynchronously loads the scene named "preload".
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PreloadLoader : MonoBehaviour
{

    private IEnumerator Start()
    {
        CursorUtility.HideCursor();
        yield return new WaitForSeconds(3);
        SceneManager.LoadSceneAsync("preload");
    }
}
