/*
 * When clicked, tells the linked GameController to open in-game settings and returns zero.
 */
using UnityEngine;

public class InGameSettingsButton : MonoBehaviour , IClickable
{
    public GameController gameController;

    public float Clicked()
    {
        gameController.ActivateInGameSettings();
        return 0;
    }
}
