// Stands in for the Swrve wrappers the game calls: SwrveEventsController (events printed as
// "analytics: ..." lines), SwrveABTestController (the user resources SwrveComponent fetched; an
// attribute not among them answers its fallback) and SwrvePushNotificationsController (no push
// opened the game).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using UnityEngine;

public static class SwrveEventsController
{
	static float lastEventTime;

	// Seconds since the last event was sent.
	public static float time_from_last_action { get { return Time.realtimeSinceStartup - lastEventTime; } }

	public static void SendEvent(string name)
	{
		SendEvent(name, null);
	}

	public static void SendEvent(string name, Dictionary<string, string> payload)
	{
		lastEventTime = Time.realtimeSinceStartup;
		AnalyticsLine.Print<string>(name, payload);
	}

	public static void CurrencyGiven(string currency, int amount)
	{
		AnalyticsLine.Print("currency_given", "given_currency", currency, "given_amount", amount);
	}

	public static void SendPurchaseEvent(string item, string currency, int cost, int quantity)
	{
		AnalyticsLine.Print("purchase", "item", item, "currency", currency, "cost", cost, "quantity", quantity);
	}

	public static void SendQueuedEventsToSwrve()
	{
		SwrveComponent.Instance.SDK.SendQueuedEvents();
	}

	// Nothing is queued (see SwrveSDK.SendQueuedEvents), so there is nothing to save.
	public static void SaveQueuedEventsToDisk()
	{
	}
}

public static class SwrveABTestController
{
	static Action resourcesUpdated;

	// Subscribing or asking for an attribute starts the SDK (SwrveComponent) if it is not running.
	public static event Action ResourcesUpdated
	{
		add { resourcesUpdated += value; _ = SwrveComponent.Instance; }
		remove { resourcesUpdated -= value; }
	}

	// resource -> attribute -> value, as the server sends them: {"SPECIALOFFER":{"active_time":"24"}}
	static Dictionary<string, Dictionary<string, string>> resources = new Dictionary<string, Dictionary<string, string>>();

	public static T GetResourceAttribute<T>(string resource, string attribute, T fallback)
	{
		_ = SwrveComponent.Instance;
		Dictionary<string, string> attributes;
		string value;
		if (!resources.TryGetValue(resource, out attributes) || !attributes.TryGetValue(attribute, out value))
			return fallback;
		return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
	}

	internal static void Load(string json)
	{
		resources = string.IsNullOrEmpty(json) ? new Dictionary<string, Dictionary<string, string>>()
			: JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(json);
	}

	internal static void RaiseResourcesUpdated()
	{
		resourcesUpdated?.Invoke();
	}
}

public static class SwrvePushNotificationsController
{
	public static string PushEventId = string.Empty;
}
