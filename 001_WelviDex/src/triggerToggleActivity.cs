/*
 * Flips the active state of every listed object each time a collider with the given tag enters.
 */
using UnityEngine;

public class triggerToggleActivity : MonoBehaviour
{
    public GameObject[] objectList;
    [SerializeField]
    string tag = "Player";
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == tag)
        {
            // Each object is toggled on its own, so entering twice restores the original states.
            foreach (GameObject obj in objectList)
            {
                if (obj.activeSelf)
                {
                    obj.SetActive(false);
                }
                else
                {
                    obj.SetActive(true);
                }
            }
        }
    }
}
