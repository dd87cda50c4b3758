/// <summary>
/// Declares a puzzle type that adds no members to Puzzle.
/// </summary>
public class EastTempleDoorPuzzle : Puzzle
{
}
