/*
 * A Puzzle subclass with no members; all behavior is inherited.
 */
using UnityEngine;

public class VoidRealmDoorPuzzle : Puzzle {
	
}
