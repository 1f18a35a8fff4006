/*
 * Keeps a persistent Tapjoy connection and turns Tapjoy currency callbacks into gold credits. The
 * Start coroutine registers the instance, waits until Loader.instance is gone, then attaches the
 * handlers and connects. A successful connect requests the balance, and earned-currency and award
 * responses both credit gold and refresh the upper bar. The view handlers only track whether a
 * Tapjoy view is showing.
 */
using UnityEngine;
using System.Collections;

public class TapJoyAndroid: MonoBehaviour {
	public static TapJoyAndroid instance;
	// Variable to store if the promo popup box is still visible
	public bool viewIsShowing = false;
	// Variable representing Tapjoy connection status
	public bool isConnected = false;

	
	IEnumerator Start (){
		// Survives scene loads so the handlers stay attached. Each Start overwrites instance.
		DontDestroyOnLoad(gameObject);
		instance = this;
		yield return null;
		// Waits one frame, then polls every frame until Loader.instance is null, so subscribing
		// and connecting happen only after that.
		while(Loader.instance!=null){
			yield return null;}
		TapjoyUnity.Tapjoy.OnConnectSuccess += HandleConnectSuccess;
		TapjoyUnity.Tapjoy.OnConnectFailure += HandleConnectFailure;
		TapjoyUnity.Tapjoy.OnViewWillOpen += HandleViewWillOpen;
		TapjoyUnity.Tapjoy.OnViewDidOpen += HandleViewDidOpen;
		TapjoyUnity.Tapjoy.OnViewWillClose += HandleViewWillClose;
		TapjoyUnity.Tapjoy.OnViewDidClose += HandleViewDidClose;
		TapjoyUnity.Tapjoy.OnEarnedCurrency += OnEarnedCurrency;
		TapjoyUnity.Tapjoy.OnAwardCurrencyResponse += OnAwardCurrencyResponse;
		TapjoyUnity.Tapjoy.Connect("YOUR_TAPJOY_SDK_KEY");
	}
	
	/// <summary>
	/// Detaches the handlers added in Start except the award response, which OnDestroy removes
	/// instead.
	/// </summary>
	void OnDisable ()
	{
		
		TapjoyUnity.Tapjoy.OnConnectSuccess -= HandleConnectSuccess;
		TapjoyUnity.Tapjoy.OnConnectFailure -= HandleConnectFailure;
		TapjoyUnity.Tapjoy.OnViewWillOpen -= HandleViewWillOpen;
		TapjoyUnity.Tapjoy.OnViewDidOpen -= HandleViewDidOpen;
		TapjoyUnity.Tapjoy.OnViewWillClose -= HandleViewWillClose;
		TapjoyUnity.Tapjoy.OnViewDidClose -= HandleViewDidClose;
		TapjoyUnity.Tapjoy.OnEarnedCurrency -= OnEarnedCurrency; 
	}

	void OnDestroy ()
	{
		TapjoyUnity.Tapjoy.OnAwardCurrencyResponse -= OnAwardCurrencyResponse;
	}
	
	public void HandleConnectSuccess () {
		TapjoyUnity.Tapjoy.GetCurrencyBalance();
		isConnected = true;
	}
	
	public void HandleConnectFailure () {
	}
	
	public void HandleViewWillOpen (int viewType) {
	}
	
    public void HandleViewDidOpen (int viewType) {
		viewIsShowing = true;
	}
	
    public void HandleViewWillClose (int viewType) {
	}

    public void HandleViewDidClose (int viewType) {
		viewIsShowing = false;
	}
	
	 /// <summary>
	 /// The amount is credited as gold whatever currencyName says, and the info popup reports it.
	 /// </summary>
	 public void OnEarnedCurrency (string currencyName, int amount) {
		VirtualCurrencyController.CreditVirtualCurrency(CurrencyEnum.GoldCoins.ToString(),amount);
		UpperBarcontroller.UpdateUpperBarStats();
		PopupController.instance.ShowInfoPopup("You've just erned "+amount.ToString()+" Gold.",null);
	 }
	 public void OnAwardCurrencyResponse (string currencyName, int amount) {
        //update UI here
		VirtualCurrencyController.CreditVirtualCurrency(CurrencyEnum.GoldCoins.ToString(),amount);
		UpperBarcontroller.UpdateUpperBarStats();
		TapjoyUnity.Tapjoy.ShowDefaultEarnedCurrencyAlert();
	 }
}
