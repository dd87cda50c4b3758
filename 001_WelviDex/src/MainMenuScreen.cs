/*
 * Declares no members, so it behaves exactly as MenuScreen.
 */
using UnityEngine;
using Interface;
using UnityEngine.EventSystems;

public class MainMenuScreen : MenuScreen
{

}
