using UnityEngine;

/// <summary>
/// The menu level's game mode. Its camera places what the menu lays over the screen.
/// </summary>
public class MSMenuGameMode : GameMode
{
    public Camera cam;
}
