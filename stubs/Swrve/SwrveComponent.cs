// Stands in for the Swrve SDK's component (SwrveComponent.Instance.SDK). It is created on first
// use and kept across scenes; when it starts, the remote resources count as loaded (there are
// none here) and SwrveABTestController.ResourcesUpdated is raised once.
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
				var go = new GameObject("SwrveComponent");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<SwrveComponent>();
			}
			return instance;
		}
	}

	public readonly SwrveSDK SDK = new SwrveSDK();

	void Start()
	{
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
