/*
 * Declares the InControl actions for camera control: a rotation vector built from four direction
 * actions, a separate rotation vector built from four mouse actions, and a reset action. Only the
 * actions and their names are created here, so bindings have to be added elsewhere.
 */
using UnityEngine;
using InControl;


public class CameraActionSet : PlayerActionSet
{
		public CameraActionSet()
		{
				Left = CreatePlayerAction( "Left" );
				Right = CreatePlayerAction( "Right" );
				Up = CreatePlayerAction( "Up" );
				Down = CreatePlayerAction( "Down" );
				// Its four parts must already be set, because their current values are passed in.
				// The order is negative X, positive X, negative Y, positive Y, so holding Up alone
				// reads (0, 1).
				Rotation = CreateTwoAxisPlayerAction( Left, Right, Down, Up );

				MouseLeft = CreatePlayerAction( "MouseLeft" );
				MouseRight = CreatePlayerAction( "MouseRight" );
				MouseUp = CreatePlayerAction( "MouseUp" );
				MouseDown = CreatePlayerAction( "MouseDown" );
				MouseRotation = CreateTwoAxisPlayerAction( MouseLeft, MouseRight, MouseDown, MouseUp );

				Reset = CreatePlayerAction( "Reset" );
		}

    public PlayerAction Left { get; private set; }
    public PlayerAction Right { get; private set; }

    public PlayerAction Up { get; private set; }
    public PlayerAction Down { get; private set; }

		public PlayerAction MouseLeft { get; private set; }
		public PlayerAction MouseRight { get; private set; }

		public PlayerAction MouseUp { get; private set; }
		public PlayerAction MouseDown { get; private set; }

		public PlayerTwoAxisAction Rotation { get; private set; }
		public PlayerTwoAxisAction MouseRotation { get; private set; }

		public PlayerAction Reset{ get; private set; }
}
