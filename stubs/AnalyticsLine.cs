// Shared by the analytics stand-ins (Swrve, Firebase, Prime31 Facebook, AdWords, Remarketing):
// instead of sending an event to a service, prints it as one line "analytics: NAME {k=v,...}"
// so a run shows it.
using System;
using System.Collections.Generic;

internal static class AnalyticsLine
{
	public static void Print<T>(string name, IEnumerable<KeyValuePair<string, T>> values)
	{
		var parts = new List<string>();
		if (values != null)
			foreach (var kv in values)
				parts.Add(kv.Key + "=" + kv.Value);
		Console.WriteLine("analytics: " + name + " {" + string.Join(",", parts) + "}");
	}

	public static void Print(string name, params object[] keysAndValues)
	{
		var values = new List<KeyValuePair<string, object>>();
		for (int i = 0; i + 1 < keysAndValues.Length; i += 2)
			values.Add(new KeyValuePair<string, object>((string)keysAndValues[i], keysAndValues[i + 1]));
		Print(name, values);
	}
}
