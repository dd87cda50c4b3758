/*
 * Wraps Game.StartNewGame and Game.ContinueGame as instance methods. The continue promise is
 * discarded.
 */
using UnityEngine;

public class GameActions : MonoBehaviour
{
    public void StartNewGame()
    {
        Game.StartNewGame();
    }

    public void ContinueGame()
    {
        Game.ContinueGame();
    }
}
