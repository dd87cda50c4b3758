/*
 * Declares no members; its behaviour comes wholly from AnimatedGUIElement.
 */
using UnityEngine;

public class LoadingIcon : AnimatedGUIElement
{


}
