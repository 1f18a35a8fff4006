/*
 * Downloads text content for a resource id from a URL given by SwrveABTestController attributes
 * and saves it under the persistent data folder. The text is encrypted with DESEncryption when the
 * resource supplies a key, and it can be read back later. DownloadContent requires the major
 * number of the resource's content version to equal Global.ContentMileStoneVersion and a URL to be
 * present. It then runs the GetContent coroutine, which polls the request with an inactivity
 * timeout and passes the text to DownloadedContent and SaveContent. PlayerPrefs keys built from
 * the resource id remember the file name and key, so the static LoadContent can find and decrypt
 * the file.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using ABTest.Encryptor;
using System;

public class ContentManager : MonoBehaviour {

	const string tag = "[ContentManager] ";
    /// <summary>
    /// Raised with the resource id after a save, a failure or a skipped download; ABTestManager
    /// counts these calls.
    /// </summary>
    public static Action<string> ContentUpdated;
	public static ContentManager instance;	
	
	void Start () 
	{
		instance = this;			
	}
		
	public void DownloadContent (string resourceId) 
	{
		// These PlayerPrefs values are used only when the A/B resource lacks the attribute.
		string urlDefaultContent = PlayerPrefs.GetString(resourceId + "DefaultContentUrl", string.Empty);
		
		string contentMileStone = PlayerPrefs.GetString(resourceId + "ContentVersion", "1.0");					
		int lastContentMileStone;
		// Only the part before the first dot counts: "2.7" gives 2, and a non-numeric major part
		// leaves 0.
		int.TryParse(SwrveABTestController.GetResourceAttribute<string>(resourceId, "ContentVersion", contentMileStone).Split('.')[0], out lastContentMileStone);

		string urlContent = SwrveABTestController.GetResourceAttribute<string>(resourceId, "ContentUrl", urlDefaultContent);
		
		// The literal "null" is treated like an empty URL. On a skip, ContentUpdated still fires
		// synchronously, so waiting callers count this id as done.
		if (lastContentMileStone == Global.ContentMileStoneVersion  && urlContent != string.Empty && urlContent != "null")
		{			
			StartCoroutine(GetContent(new WWW(urlContent), resourceId));
		}
        else if (ContentUpdated != null)
        {
            ContentUpdated(resourceId);            
        }
    }

	/// <summary>
	/// Performs the same steps as DownloadContent.
	/// </summary>
	public void ForcedDownloadContent (string resourceId) 
	{
		string urlDefaultContent = PlayerPrefs.GetString(resourceId + "DefaultContentUrl", string.Empty);
		
		string contentMileStone = PlayerPrefs.GetString(resourceId + "ContentVersion", "1.0");					
		int lastContentMileStone;
		int.TryParse(SwrveABTestController.GetResourceAttribute<string>(resourceId, "ContentVersion", contentMileStone).Split('.')[0], out lastContentMileStone);

		string urlContent = SwrveABTestController.GetResourceAttribute<string>(resourceId, "ContentUrl", urlDefaultContent);
		
		if (lastContentMileStone == Global.ContentMileStoneVersion  && urlContent != string.Empty && urlContent != "null")
		{
			
			StartCoroutine(GetContent(new WWW(urlContent), resourceId));
		}
        else if (ContentUpdated != null)
        {
            ContentUpdated(resourceId);            
        }
    }

    public IEnumerator GetContent(WWW request, string resourceId)
	{
		yield return null;		
		int bytesDownloaded = 0;
		// Inactivity timeout: the five seconds reset whenever more bytes arrive, so a slow but
		// progressing download is not cut off. Each 0.1 s poll without progress uses up 0.1 s.
		float waitTime = 5.0f;
		
		// The using block disposes the request on every exit, including the yield break paths.
		using (request)
		{		
			while (!request.isDone && waitTime>0)
			{
				waitTime -= 0.1f;
				if (bytesDownloaded < request.bytesDownloaded)
				{
					waitTime = 5.0f;
					bytesDownloaded = request.bytesDownloaded;
				}
				yield return new WaitForSeconds(0.1f);
			}
			
			// After about fifty polls without new bytes, the budget falls below zero and the id is
			// reported as failed.
			if (waitTime<0)
			{
				Error (resourceId, "TimeOutError");
				yield break;
			}	

			// success
			if (string.IsNullOrEmpty(request.error)) 
			{	
				DownloadedContent(request.text, resourceId);
			}
			else
			{
				Error (resourceId, request.error);
				yield break;
			}	
		}
	}

	void DownloadedContent (string content, string resourceId)
	{
		string publicKey = SwrveABTestController.GetResourceAttribute<string>(resourceId, "PublicKey", string.Empty);
		string name =  SwrveABTestController.GetResourceAttribute<string>(resourceId, "Name", string.Empty);	
		SaveContent(name, publicKey, content, resourceId);
	}

	void SaveContent (string name, string publicKey, string content, string resourceId)
	{		
		// A null path means the name resolves outside the data folder.
		string path = ContentPath(name);
		if (path == null)
		{
			Error(resourceId, "InvalidName");
			return;
		}

		PlayerPrefs.SetString(resourceId + "name" , name);
		PlayerPrefs.Save();
		
		// Name and key are stored before writing, so LoadContent can rebuild the path and decrypt.
		// Without a key, the text is stored exactly as downloaded.
		if (publicKey != "null" && publicKey != string.Empty)
		{		
			PlayerPrefs.SetString(resourceId + "publicKey" , publicKey);	
			content = DESEncryption.Encrypt(content, publicKey);
		}
		
		File.WriteAllText(path, content);
        if (ContentUpdated != null)
        {
            ContentUpdated(resourceId);            
        }
    }

	/// <summary>
	/// Returns an empty string when no usable name is stored, the path is rejected or the file does
	/// not exist.
	/// </summary>
	public static string LoadContent (string resourceId)
	{
		string name =PlayerPrefs.GetString(resourceId + "name", string.Empty);
		string path = (name != string.Empty && name != "null") ? ContentPath(name) : null;
		if(path != null && File.Exists(path))
		{		
			string publickey = PlayerPrefs.GetString (resourceId + "publicKey", string.Empty);	
			
			string content =  File.ReadAllText(path);
			
			if (publickey != "null" && publickey != string.Empty)
			{				
				// The bool result is ignored, so content becomes whatever TryDecrypt writes to its
				// out argument.
				DESEncryption.TryDecrypt(content, publickey, out content);
			}
			
			return content;			
		}
		
		return string.Empty;
	}

	/// <summary>
	/// Resolves name + ".txt" under persistentDataPath and returns null if the result lies outside
	/// it. For example, "../x" resolves into the parent folder and fails the prefix test, while
	/// "data" gives base/data.txt.
	/// </summary>
	private static string ContentPath(string name)
	{
		string baseDir = Path.GetFullPath(Application.persistentDataPath);
		// The trailing separator stops a sibling folder such as base + "Other" from passing the
		// prefix test.
		string prefix = baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()) ? baseDir : baseDir + Path.DirectorySeparatorChar;
		string path = Path.GetFullPath(Path.Combine(baseDir, name + ".txt"));
		return path.StartsWith(prefix, StringComparison.Ordinal) ? path : null;
	}

	/// <summary>
	/// Reports the failure only by raising ContentUpdated; msg is not used.
	/// </summary>
	public void Error(string resourceId, string msg)
    {
        if (ContentUpdated != null)
        {
            ContentUpdated(resourceId);            
        }        
    }
}
