/*
 * Switches the sibling Animator on when the object starts.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class EnableAnimatorOnStart : MonoBehaviour
{
    private void Start()
    {
        GetComponent<Animator>().enabled = true;
    }
}
