using UnityEngine;

/// <summary>
/// The player's heads-up UI, reached through the static instance when the game ends.
/// </summary>
public class HUDController : MonoBehaviour
{
    public static HUDController instance;

    public GameObject gameOverUI;

    private void Awake()
    {
        instance = this;
    }

    public void GameOverUI()
    {
        gameOverUI.SetActive(true);
    }
}
