/*
 * Downloads a JSON configuration, stores its ForcedApplicationVersion in PlayerPrefs, and compares
 * its MilestoneContentVersion with Global.ContentMileStoneVersion. When the remote version is
 * higher, one text file per entry of ABTestManager.contentsIds is fetched and written under
 * Application.persistentDataPath. Calls chain from GetContent() to CheckConfiguration to
 * UpdateContent, which runs GetContent(request, resourceId) for each id in turn, each finishing
 * before the next begins. The contentFailed field is cleared before the downloads and set by any
 * file that times out or errors.
 */
using System.IO;
using System.Collections;
using UnityEngine;

public class MilestoneContentManager : MonoBehaviour
{
	const string configurationUrl = "http://cdn.example/shooter-3x0v3/balance/and/config/milestone.txt";
	public static MilestoneContentManager instance;
	bool contentFailed;

	// Use this for initialization
	void Start ()
	{
		instance = this;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// PlayerPrefs.GetFloat returns 0 when the key was never saved; the setter writes to disk at
	/// once.
	/// </summary>
	public static float ForcedAplicationVersion {
		get{ return PlayerPrefs.GetFloat ("ForcedAplicationVersion"); }
		set { 
			PlayerPrefs.SetFloat ("ForcedAplicationVersion", value);
			PlayerPrefs.Save ();
		}
	}

	#region GetContent
	public IEnumerator GetContent ()
	{		
		WWW request = new WWW (configurationUrl);

		yield return null;

		// Add a wait to allow the bytesDownloaded to update - WWW is really bad at this.
		int bytesDownloaded = 0;
		// The same idle watchdog as the per-file download: about 5 seconds with no growth in
		// bytesDownloaded ends the attempt without a message and leaves stored values unchanged.
		float waitTime = 5f;

		using (request) {
			while (!request.isDone && waitTime > 0f) {
				waitTime -= 0.1f;
				if (bytesDownloaded < request.bytesDownloaded) {
					waitTime = 5f;
					bytesDownloaded = request.bytesDownloaded;
				}
				yield return new WaitForSeconds (0.1f);
			}

			if (waitTime < 0f) {
				yield break;
			}

			if (string.IsNullOrEmpty (request.error)) {				
				yield return StartCoroutine (CheckConfiguration (request.text));
			} else {
				//Fail load
				yield break;
			}
		}
	}

	private IEnumerator CheckConfiguration (string configuration)
	{
		yield return null;

		var jsonobject = ABTest.Json.Deserialize (configuration);

		int MilestoneContentVersion;
		string MilestoneContentUrl;

		try {
			// Stored before the other two fields are read, so a configuration whose later fields
			// are missing or malformed still updates it, while the catch skips the content check.
			ForcedAplicationVersion = float.Parse (((IDictionary)jsonobject) ["ForcedApplicationVersion"].ToString ());

			// Read as a float and then truncated, so 3.9 becomes version 3.
			MilestoneContentVersion = (int)float.Parse (((IDictionary)jsonobject) ["MilestoneContentVersion"].ToString ());
			MilestoneContentUrl = ((IDictionary)jsonobject) ["MilestoneContentUrl"].ToString ();
		} catch {
			yield break;
		}

		if (Global.ContentMileStoneVersion < MilestoneContentVersion) {
			contentFailed = false;
			yield return StartCoroutine (UpdateContent (MilestoneContentUrl));
			// A file that failed keeps the old version, so the next launch downloads again.
			if (!contentFailed)
				Global.ContentMileStoneVersion = MilestoneContentVersion;

			yield return null;
		}
	}

	private IEnumerator UpdateContent (string contentUrl)
	{
		if (ContentManager.instance == null) {
			yield return null;
		}

		// Files download one after another; a failure sets contentFailed, and the loop still tries
		// the remaining ids.
		for (int i = 0; i < ABTestManager.contentsIds.Length; i++) {
			yield return StartCoroutine (GetContent (new WWW (contentUrl + ABTestManager.contentsIds [i] + ".txt"), ABTestManager.contentsIds [i]));
		}

	}

	public IEnumerator GetContent (WWW request, string resourceId)
	{
		yield return null;

		// Add a wait to allow the bytesDownloaded to update - WWW is really bad at this.
		int bytesDownloaded = 0;
		float waitTime = 5f;

		using (request) {
			while (!request.isDone && waitTime > 0f) {
				waitTime -= 0.1f;
				if (bytesDownloaded < request.bytesDownloaded) {
					waitTime = 5f;
					bytesDownloaded = request.bytesDownloaded;
				}
				yield return new WaitForSeconds (0.1f);
			}

			if (waitTime < 0f) {				
				contentFailed = true;
				yield break;
			}

			if (string.IsNullOrEmpty (request.error)) {
				DownloadedContent (request.text, resourceId);
			} else {
				//Fail load
				contentFailed = true;
				yield break;
			}
		}
	}

	private void DownloadedContent (string content, string resourceId)
	{		
		SaveContent (content, resourceId);
	}

	private void SaveContent (string content, string resourceId)
	{		
		// For resourceId abc this writes the keys abcname and abcpublicKey and the file abc.txt in
		// the persistent data folder, overwriting any earlier abc.txt.
		PlayerPrefs.SetString (resourceId + "name", resourceId);
		PlayerPrefs.SetString (resourceId + "publicKey", string.Empty);

		File.WriteAllText (Application.persistentDataPath + "/" + resourceId + ".txt", content);
	}
	#endregion
}
