/// <summary>
/// Declares a puzzle type with no members beyond those of Puzzle.
/// </summary>
public class CogRoomPuzzle : Puzzle {

}
