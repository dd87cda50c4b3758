/*
 * Has no code; Unity's SelectionBase attribute makes a Scene view click on a child select this
 * object instead.
 */
using UnityEngine;

[SelectionBase]
public class SelectionBase : MonoBehaviour {
}
