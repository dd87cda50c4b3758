/*
 * A Puzzle subclass with no members; all behavior is inherited.
 */
namespace NorthernKey {
	public class NorthernKeyPuzzle : Puzzle {

	}
}
