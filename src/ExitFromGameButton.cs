/*
 * Click handler that closes the application, always returning 0.
 */
using UnityEngine;

public class ExitFromGameButton : MonoBehaviour,IClickable
{
    public float Clicked()
    {
        Application.Quit();
        return 0;
    }

}
