/*
 * Singleton marker for the in-game menu container; it requires a CanvasGroup on the same object.
 */
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class IngameMenuContainer : Singleton<IngameMenuContainer>
{
}
