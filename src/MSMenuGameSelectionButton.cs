using UnityEngine;

/// <summary>
/// A button of the game-mode carousel. Its first label carries the game mode's name, which a centre
/// click sends to LoadNextGameMode.
/// </summary>
public class MSMenuGameSelectionButton : GameModeSelectionButton
{
    public UILabel titleLabel;
    public UILabel highscoreLabel;
    public UILabel TimeLeftLabel;
    public UISprite logoSprite;
    public UISprite highscoreMedal;
    public GameObject CountdownGo;
}
