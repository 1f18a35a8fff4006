// Stands in for the Swrve SDK's component (SwrveComponent.Instance.SDK). It is created on first
// use and kept across scenes; when it starts it fetches the user resources (the remote config)
// from the Swrve server, served by the content server stand-in (stubs/server/swrve.example), and
// raises SwrveABTestController.ResourcesUpdated once; unreachable, there are no resources.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SwrveComponent : MonoBehaviour
{
	static SwrveComponent instance;

	public static SwrveComponent Instance
	{
		get
		{
			if (instance == null)
			{
				SwrveABTestController.Load(null);
				var go = new GameObject("SwrveComponent");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<SwrveComponent>();
			}
			return instance;
		}
	}

	public readonly SwrveSDK SDK = new SwrveSDK();

	IEnumerator Start()
	{
		var www = new WWW("https://swrve.example/api/1/user_resources");
		yield return www;
		SwrveABTestController.Load(string.IsNullOrEmpty(www.error) ? www.text : null);
		SwrveABTestController.RaiseResourcesUpdated();
	}
}

public class SwrveSDK
{
	public void UserUpdate(Dictionary<string, string> attributes)
	{
		AnalyticsLine.Print("user", attributes);
	}

	// Events are printed when they are sent, so nothing waits in a queue.
	public void SendQueuedEvents()
	{
	}
}
