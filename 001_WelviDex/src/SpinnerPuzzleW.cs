/// <summary>
/// A Puzzle subclass with no members; all behavior is inherited.
/// </summary>
public class SpinnerPuzzleW : Puzzle {
}
