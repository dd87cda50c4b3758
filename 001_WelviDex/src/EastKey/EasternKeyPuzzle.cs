using UnityEngine;

namespace EastKey
{
	/// <summary>
	/// Eastern key puzzle.
	/// </summary>
	public class EasternKeyPuzzle : Puzzle
	{
	}
}
