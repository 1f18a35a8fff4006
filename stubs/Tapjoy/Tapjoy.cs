// Stands in for the Tapjoy SDK (TapjoyUnity.Tapjoy): Connect succeeds at once. There is no offer
// wall here, so currency is earned only when a test sets EarnedCurrency; the next balance check
// then reports it through OnEarnedCurrency, as Tapjoy does.
using System;
using UnityEngine;

namespace TapjoyUnity
{
	public static class Tapjoy
	{
		// Set only by tests: currency earned in offers since the last balance check.
		public static int EarnedCurrency;

		public static event Action OnConnectSuccess;
		public static event Action OnConnectFailure;
		public static event Action<int> OnViewWillOpen;
		public static event Action<int> OnViewDidOpen;
		public static event Action<int> OnViewWillClose;
		public static event Action<int> OnViewDidClose;
		public static event Action<string, int> OnEarnedCurrency;
		public static event Action<string, int> OnAwardCurrencyResponse;

		public static void Connect(string sdkKey)
		{
			OnConnectSuccess?.Invoke();
		}

		public static void GetCurrencyBalance()
		{
			if (EarnedCurrency <= 0)
				return;
			int amount = EarnedCurrency;
			EarnedCurrency = 0;
			OnEarnedCurrency?.Invoke("Gold", amount);
		}

		public static void ShowDefaultEarnedCurrencyAlert()
		{
			Debug.Log("tapjoy: you earned currency");
		}
	}
}
