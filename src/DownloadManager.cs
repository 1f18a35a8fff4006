/*
 * Runs a WWW request as a coroutine on the DownloadManager component stored in Start, and passes
 * the text to respond or the error to fail. A request that makes no download progress for about 5
 * seconds fails with TimeOutError.
 */
using UnityEngine;
using System.Collections;

public class DownloadManager : MonoBehaviour
{
	public static DownloadManager instance;

	static string Tag = "[DownloadManager] ";

	// Use this for initialization
	void Start ()
	{
		instance = this;
	}

	public static void GetText (WWW request, System.Action<string> respond, System.Action<string> fail)
	{
		instance.StartCoroutine (instance.GetTextFromUrl (request, respond, fail));
	}

	IEnumerator GetTextFromUrl (WWW request, System.Action<string> respond, System.Action<string> fail)
	{
		yield return null;

		// Add a wait to allow the bytesDownloaded to update - WWW is really bad at this.
		int bytesDownloaded = 0;
		float waitTime = 5f;

		using (request) {
			// waitTime falls by 0.1 on each 0.1-second tick and resets to 5 whenever
			// bytesDownloaded grows, so only idle time counts toward the limit.
			while (!request.isDone && waitTime > 0f) {
				waitTime -= 0.1f;
				if (bytesDownloaded < request.bytesDownloaded) {
					waitTime = 5f;
					bytesDownloaded = request.bytesDownloaded;
				}
				yield return new WaitForSeconds (0.1f);
			}

			if (waitTime < 0f) {
				fail ("TimeOutError");
				yield break;
			}

			if (string.IsNullOrEmpty (request.error)) {
				respond (request.text);
			} else {
				fail (request.error);
				yield break;
			}
		}
	}
}
