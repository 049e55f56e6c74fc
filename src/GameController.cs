using UnityEngine;

/// <summary>
/// Central game state, reached through the static instance by levers, sockets and the puzzle.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController instance;

    public ResistorPuzzleController resistorPuzzleController;

    public Unscrew lightBulbOfTheFutureController;
    public Unscrew lightBulbOfThePresentController;

    private void Awake()
    {
        // The last instance to run Awake wins. Other scripts read this, so it must exist before
        // their calls.
        instance = this;
    }

    /// <summary>
    /// A wrong answer here turns the present bulb off and ends the game, so there is no retry.
    /// </summary>
    public void ActivatePresentLever()
    {
        if (resistorPuzzleController.CheckResult())
            lightBulbOfThePresentController.canShine();
        else
        {
            lightBulbOfThePresentController.cantShine();
            HUDController.instance.GameOverUI();
        }

    }

    public void DefaultLightState()
    {
        lightBulbOfTheFutureController.cantShine();
        lightBulbOfThePresentController.cantShine();
    }

    /// <summary>
    /// Called after every result check and while a socket is empty, so the future bulb follows the
    /// current socket state.
    /// </summary>
    public void CheckPuzzleForFuture(bool isResolved)
    {
        if (isResolved)
        {
            lightBulbOfTheFutureController.canShine();
        }
        else
        {
            lightBulbOfTheFutureController.cantShine();
        }
    }


}
