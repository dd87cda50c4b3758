/*
 * A Puzzle subclass with no members; all behavior is inherited.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class TombPuzzle : Puzzle {

}
