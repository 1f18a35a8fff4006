/*
 * Static helpers that load a Unity scene by name and return the name of the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AdManagerHelper : MonoBehaviour
{
    public static void LoadLevel(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    public static string GetCurrentSceneName()
    {
        Scene scene = SceneManager.GetActiveScene();
        return scene.name;
    }
}
