// Stands in for the Google sign-in and HTTP parts of the maker's Google Drive access
// (MIVEFEN.GoogleDriveAccess.Internal: AuthManager, Requester, AuthorizedRequest). There is no
// Google account here: sign-in refuses, so every authorized request ends in its failure callback.
using System;
using UnityEngine;

namespace MIVEFEN.GoogleDriveAccess.Internal
{
	// A request that needs the Google sign-in's access token.
	public class AuthorizedRequest
	{
	}

	public class AuthManager : MonoBehaviour
	{
		static AuthManager instance;

		public static AuthManager Instance
		{
			get
			{
				if (instance == null)
					instance = new GameObject("AuthManager").AddComponent<AuthManager>();
				return instance;
			}
		}

		public void SetParent(Transform parent)
		{
			transform.parent = parent;
		}

		// There is no Google account here: every sign-in is refused for this reason.
		public const string SignInRefused = "Google sign-in refused: no account";
	}

	public class Requester : MonoBehaviour
	{
		static Requester instance;

		public static Requester Instance
		{
			get
			{
				if (instance == null)
					instance = new GameObject("Requester").AddComponent<Requester>();
				return instance;
			}
		}

		public void SetParent(Transform parent)
		{
			transform.parent = parent;
		}

		public void StartRequest<T>(string url, Action<string> onSuccess, Action<string> onFailure, Action<float> onProgress) where T : AuthorizedRequest
		{
			// An AuthorizedRequest needs the sign-in first, which AuthManager refuses.
			onFailure(AuthManager.SignInRefused);
		}
	}
}
