// Stands in for Firebase Analytics (Firebase.Analytics): events are printed as
// "analytics: NAME {k=v,...}" lines instead of being sent, while collection is enabled
// (Firebase's default).
using System.Collections.Generic;

namespace Firebase.Analytics
{
	public class Parameter
	{
		internal readonly KeyValuePair<string, object> pair;

		public Parameter(string parameterName, long parameterValue)
		{
			pair = new KeyValuePair<string, object>(parameterName, parameterValue);
		}
	}

	public static class FirebaseAnalytics
	{
		static bool collectionEnabled = true;

		public static void SetAnalyticsCollectionEnabled(bool enabled)
		{
			collectionEnabled = enabled;
		}

		public static void LogEvent(string name)
		{
			LogEvent(name, new Parameter[0]);
		}

		public static void LogEvent(string name, params Parameter[] parameters)
		{
			if (!collectionEnabled)
				return;
			var values = new List<KeyValuePair<string, object>>();
			foreach (var p in parameters)
				values.Add(p.pair);
			AnalyticsLine.Print(name, values);
		}
	}
}
