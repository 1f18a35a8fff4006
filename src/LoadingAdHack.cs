using UnityEngine;

/// <summary>
/// Keeps a loading overlay over the scene change while a boot scene hands over to the menu (and
/// the entry ad may show), until the menu has started.
/// </summary>
public static class LoadingAdHack
{
	private static GameObject overlay;

	public static void Initialize()
	{
		if (overlay == null)
		{
			overlay = new GameObject("LoadingOverlay");
			Object.DontDestroyOnLoad(overlay);
		}
		overlay.SetActive(true);
	}

	public static void HideOverlay()
	{
		if (overlay != null)
		{
			overlay.SetActive(false);
		}
	}
}
