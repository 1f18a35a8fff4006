using System;
using UnityEngine;

namespace MIVEFEN.Other.Info
{
	/// <summary>
	/// The privacy policy popup: the GameObject holding this component is the popup. Its close
	/// button and Back both call Close.
	/// </summary>
	public class PrivacyPolicy : MonoBehaviour
	{
		/// <summary>
		/// Raised by Close; the flag is true when the popup was on screen, false when it was
		/// already closed.
		/// </summary>
		public static event Action<bool> onClosed;

		public void ShowPopup()
		{
			gameObject.SetActive(true);
		}

		public void Close()
		{
			bool wasShown = gameObject.activeSelf;
			gameObject.SetActive(false);

			if (onClosed != null)
			{
				onClosed(wasShown);
			}
		}
	}
}
