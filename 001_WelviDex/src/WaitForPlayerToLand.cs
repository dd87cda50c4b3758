/*
 * Yield instruction that logs once when created and keeps waiting until the player reports
 * Grounded.
 */
using System;
using UnityEngine;

public class WaitForPlayerToLand : CustomYieldInstruction
{
	private readonly Player player;

	public WaitForPlayerToLand(Player player)
	{
		this.player = player;
		WelviDex.Logger.Logger.Log(String.Format("[{0}] {1}", Time.time, "Waiting for player to land."));
	}

	public override bool keepWaiting
	{
		get
		{
			return !player.Grounded;
		}
	}
}
