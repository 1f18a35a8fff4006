/*
 * Static wrappers around SceneManager that load a scene by name or return the active scene's name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ExampleHelper : MonoBehaviour
{
	public static void LoadLevel(string sceneName)
	{
		SceneManager.LoadScene (sceneName);
	}

	public static string GetCurrentSceneName(){
		Scene scene = SceneManager.GetActiveScene ();
		return scene.name;
	}
}
