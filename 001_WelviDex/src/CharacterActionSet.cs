/*
 * Declares the InControl actions that drive the player character. Four direction actions combine
 * into a movement vector, and single buttons cover jumping, sprinting, sneaking, fighting,
 * flapping, dashing, transforming and banking. The same four direction actions also feed the
 * interaction axes, so one set of bindings steers both movement and interaction.
 */
using UnityEngine;

using InControl;

public class CharacterActionSet : PlayerActionSet{

    public CharacterActionSet(){
        Left = CreatePlayerAction("Move Left");
        Right = CreatePlayerAction("Move Right");
        Forward = CreatePlayerAction("Move Forward");
        Backward = CreatePlayerAction("Move Backward");
        // This is built after its four parts because the constructor receives the property values
        // as they are now; creating it first would pass nulls. With Right and Forward held, Move
        // reads X = 1 and Y = 1.
        Move = CreateTwoAxisPlayerAction(Left, Right, Backward, Forward);

        // These are one-axis views over the same actions. Left gives -1 and Right +1, so holding
        // both cancels to 0. InteractComposite is built from the same four actions, in the same
        // order, as Move.
        InteractHorizontal = CreateOneAxisPlayerAction(Left, Right);
        InteractVertical = CreateOneAxisPlayerAction(Backward, Forward);
        InteractComposite = CreateTwoAxisPlayerAction(Left, Right, Backward, Forward);

        Jump = CreatePlayerAction("Jump");
        Sprint = CreatePlayerAction("Sprint");
        Sneak = CreatePlayerAction("Sneak");
        ToggleLantern = CreatePlayerAction("Toggle Lantern");
        Interact = CreatePlayerAction("Interact");
        Dash = CreatePlayerAction("Dash");
        Recover = CreatePlayerAction("Recover");
        Fight = CreatePlayerAction("Fight");
        Flap = CreatePlayerAction("Flap");
        Transform = CreatePlayerAction("Transform");
        BankLeft = CreatePlayerAction("Bank Left");
        BankRight = CreatePlayerAction("Bank Right");
	}

    public PlayerAction Left { get; private set; }
    public PlayerAction Right { get; private set; }

    public PlayerAction Forward { get; private set; }
    public PlayerAction Backward { get; private set; }
    public PlayerTwoAxisAction Move { get; private set; }

    public PlayerOneAxisAction InteractVertical { get; private set; }
    public PlayerOneAxisAction InteractHorizontal { get; private set; }
    public PlayerTwoAxisAction InteractComposite { get; private set; }

    public PlayerAction Jump { get; private set; }
    public PlayerAction Transform { get; private set; }
    public PlayerAction Sprint { get; private set; }
    public PlayerAction Sneak { get; private set; }
    public PlayerAction ToggleLantern { get; private set; }
    public PlayerAction Interact { get; private set; }
    public PlayerAction Flap { get; private set; }
    public PlayerAction Dash { get; private set; }
    public PlayerAction Recover { get; private set; }
    public PlayerAction Fight { get; private set; }

    public PlayerAction BankLeft { get; private set; }
    public PlayerAction BankRight { get; private set; }
}
