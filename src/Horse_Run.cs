using UnityEngine;

/// <summary>
/// The race's state flags, read by the pause menu. Start begins a race.
/// </summary>
public class Horse_Run : MonoBehaviour
{
    public static bool gameStart;
    public static bool IsGameOver;
    public static bool IsCongrulations;
    public static bool GameOverGUI;

	void Start ()
    {
        gameStart = true;
        IsGameOver = false;
        IsCongrulations = false;
        GameOverGUI = false;
	}
}
