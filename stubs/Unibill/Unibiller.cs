// Stands in for the Unibill billing plugin: Unibiller, PurchasableItem, PurchaseType,
// UnibillState and, in namespace Unibill, ProductDefinition and PurchaseFailedEvent.
// There is no store here, so a purchase fails (onPurchaseFailed) unless a test set
// Unibiller.TestPurchasesSucceed. The virtual-currency ledger is real and kept in PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Unibill;

public enum PurchaseType { Consumable, NonConsumable }

public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }

public class PurchasableItem
{
	public string Id { get; private set; }
	// Stays null: no store answers with a price.
	public string localizedPriceString { get; private set; }

	internal PurchasableItem(string id) { Id = id; }
}

namespace Unibill
{
	public class ProductDefinition
	{
		public string Id { get; private set; }
		public PurchaseType Type { get; private set; }

		public ProductDefinition(string id, PurchaseType type) { Id = id; Type = type; }
	}

	public class PurchaseFailedEvent
	{
		public PurchasableItem PurchasedItem { get; private set; }

		internal PurchaseFailedEvent(PurchasableItem item) { PurchasedItem = item; }
	}
}

public static class Unibiller
{
	// Set only by tests: purchases then succeed (onPurchaseComplete) instead of failing.
	public static bool TestPurchasesSucceed;

	public static event Action<UnibillState> onBillerReady;
	public static event Action<PurchasableItem> onPurchaseComplete;
	public static event Action<PurchaseFailedEvent> onPurchaseFailed;
	public static event Action<PurchasableItem> onPurchaseDeferred;

	public static PurchasableItem[] AllPurchasableItems { get; private set; } = new PurchasableItem[0];

	public static void Initialise(List<ProductDefinition> products)
	{
		var items = new List<PurchasableItem>();
		foreach (var p in products)
			items.Add(new PurchasableItem(p.Id));
		AllPurchasableItems = items.ToArray();
		onBillerReady?.Invoke(UnibillState.SUCCESS);
	}

	public static PurchasableItem GetPurchasableItemById(string id)
	{
		return Array.Find(AllPurchasableItems, i => i.Id == id);
	}

	public static void initiatePurchase(PurchasableItem item, string developerPayload = "")
	{
		Debug.Log("billing: purchase " + item.Id + (TestPurchasesSucceed ? " paid" : " not paid"));
		if (TestPurchasesSucceed)
			onPurchaseComplete?.Invoke(item);
		else
			onPurchaseFailed?.Invoke(new PurchaseFailedEvent(item));
	}

	public static decimal GetCurrencyBalance(string currencyId)
	{
		return decimal.Parse(PlayerPrefs.GetString(LedgerKey(currencyId), "0"), CultureInfo.InvariantCulture);
	}

	public static void CreditBalance(string currencyId, decimal amount)
	{
		SetBalance(currencyId, GetCurrencyBalance(currencyId) + amount);
	}

	public static bool DebitBalance(string currencyId, decimal amount)
	{
		decimal balance = GetCurrencyBalance(currencyId);
		if (balance < amount)
			return false;
		SetBalance(currencyId, balance - amount);
		return true;
	}

	// A fresh game (Engine.Reset): no store yet, no handlers, purchases unpaid.
	internal static void Reset()
	{
		onBillerReady = null; onPurchaseComplete = null; onPurchaseFailed = null; onPurchaseDeferred = null;
		AllPurchasableItems = new PurchasableItem[0];
		TestPurchasesSucceed = false;
	}

	static string LedgerKey(string currencyId) { return "Unibill.currency." + currencyId; }

	static void SetBalance(string currencyId, decimal balance)
	{
		PlayerPrefs.SetString(LedgerKey(currencyId), balance.ToString(CultureInfo.InvariantCulture));
		PlayerPrefs.Save();
	}
}
