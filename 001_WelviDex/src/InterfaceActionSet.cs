/*
 * Declares the InControl actions for menus and other interface screens. These are two independent
 * navigation vectors, quick left and right steps for tabbed menus, submit, cancel and back, three
 * pause actions, account picking, map focus and dialogue progression. Like the other action sets,
 * it only creates and names actions; bindings come from elsewhere.
 */
using UnityEngine;

using InControl;

public class InterfaceActionSet : PlayerActionSet{

    public InterfaceActionSet(){
        Left = CreatePlayerAction("Left");
        Right = CreatePlayerAction("Right");
        Up = CreatePlayerAction("Up");
        Down = CreatePlayerAction("Down");

		AltLeft = CreatePlayerAction("AltLeft");
		AltRight = CreatePlayerAction("AltRight");
		AltUp = CreatePlayerAction("AltUp");
		AltDown = CreatePlayerAction("AltDown");

		TabbedMenuQuickLeft = CreatePlayerAction("TabbedMenuQuickLeft");
		TabbedMenuQuickRight = CreatePlayerAction("TabbedMenuQuickRight");

        // Both vectors are created after their component actions because the constructor receives
        // the property values as they are now; moving these lines above the Create calls would
        // pass nulls. The parts go in as negative X, positive X, negative Y, positive Y, so AltUp
        // alone gives AlternativeNavigation (0, 1).
        Navigation = CreateTwoAxisPlayerAction(Left, Right, Down, Up);
		AlternativeNavigation = CreateTwoAxisPlayerAction(AltLeft, AltRight, AltDown, AltUp);

        Submit = CreatePlayerAction("Submit");
        Cancel = CreatePlayerAction("Cancel");
        Back = CreatePlayerAction("Back");
        // Each pause kind is its own action, so each can be bound to different inputs.
        SystemPause = CreatePlayerAction("System Pause");
        GamePause = CreatePlayerAction("Game Pause");
        LitePause = CreatePlayerAction("LitePause");
        AccountPick = CreatePlayerAction("Account Pick");
        MapFocusPlayer = CreatePlayerAction("MapFocusPlayer");
        ProgressDialogue = CreatePlayerAction("ProgressDialogue");
		}

    public PlayerAction Left { get; private set; }
    public PlayerAction Right { get; private set; }
    public PlayerAction Up { get; private set; }
    public PlayerAction Down { get; private set; }
		public PlayerAction AltLeft { get; private set; }
		public PlayerAction AltRight { get; private set; }
		public PlayerAction AltUp { get; private set; }
		public PlayerAction AltDown { get; private set; }
		public PlayerAction TabbedMenuQuickLeft { get; private set; }
		public PlayerAction TabbedMenuQuickRight { get; private set; }
    public PlayerTwoAxisAction Navigation { get; private set; }
    public PlayerTwoAxisAction AlternativeNavigation { get; private set; }
    public PlayerAction MapFocusPlayer { get; private set; }

    public PlayerAction Submit { get; private set; }
    public PlayerAction Cancel { get; private set; }
    public PlayerAction Back { get; private set; }
    public PlayerAction LitePause { get; private set; }
    public PlayerAction SystemPause { get; private set; }
    public PlayerAction GamePause { get; private set; }
    public PlayerAction AccountPick { get; private set; }
		public PlayerAction ProgressDialogue { get; private set; }
}
