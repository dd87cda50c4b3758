/// <summary>
/// Puzzle type for the maze lights.
/// </summary>
public class LightPuzzle : Puzzle {
}
