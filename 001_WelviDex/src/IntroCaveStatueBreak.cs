/*
 * Break plays the assigned sound and deactivates the statue collider's GameObject.
 */
using UnityEngine;

public class IntroCaveStatueBreak : MonoBehaviour
{
    [SerializeField]
    AudioSource breakSound;
    [SerializeField]
    GameObject statueCollider;

    void Break()
    {
        breakSound.Play();
        statueCollider.SetActive(false);
    }
}
