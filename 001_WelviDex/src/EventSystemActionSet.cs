/*
 * Declares the InControl actions a UI event system needs: submit, cancel, and four directions
 * merged into a Move vector. EventSystemActionSetter supplies the bindings and the threshold.
 */
using UnityEngine;
using InControl;

public class EventSystemActionSet : PlayerActionSet{

 		public EventSystemActionSet()
		{
				Submit = CreatePlayerAction( "Submit" );
				Cancel = CreatePlayerAction( "Cancel" );

				Left = CreatePlayerAction( "Left" );
				Right = CreatePlayerAction( "Right" );
				Up = CreatePlayerAction( "Up" );
				Down = CreatePlayerAction( "Down" );
				// The parts go in as negative X, positive X, negative Y, positive Y, so Down alone
				// reads (0, -1).
				Move = CreateTwoAxisPlayerAction( Left, Right, Down, Up );
		}

    public PlayerAction Submit { get; private set; }
    public PlayerAction Cancel { get; private set; }

    public PlayerAction Left { get; private set; }
    public PlayerAction Right { get; private set; }

    public PlayerAction Up { get; private set; }
    public PlayerAction Down { get; private set; }

    public PlayerTwoAxisAction Move { get; private set; }
}
