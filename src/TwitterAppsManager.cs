/*
 * Keeps one persistent helper that initialises the Twitter plugin with the inspector key and
 * secret, then posts status updates. SendTwit posts at once when logged in. Otherwise it shows the
 * login dialog and hooks SendTweet to login success, which then posts the stored text. Request and
 * login results go to single optional callbacks set through the setters.
 */
using UnityEngine;
using Prime31;

public class TwitterAppsManager : MonoBehaviour {
	public static TwitterAppsManager instance;
	
	private System.Action OnTwitSent = null;
	private System.Action OnTwitFailed = null;
	private System.Action OnLoginFailed = null;
	
	public string apiKey;
	public string apiSecret;
	
	void Awake(){
		// A second instance from a reloaded scene destroys itself, so the first instance keeps the
		// only subscriptions.
		if (instance) {
			Destroy(gameObject);
		}else{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}
	
	void Start(){
		Prime31.TwitterManager.loginSucceededEvent += loginSucceeded;
		Prime31.TwitterManager.loginFailedEvent += loginFailed; 		
		Prime31.TwitterManager.requestDidFinishEvent += requestDidFinishEvent;
		Prime31.TwitterManager.requestDidFailEvent += requestDidFailEvent;
		Prime31.TwitterManager.tweetSheetCompletedEvent	+= tweetSheetCompletedEvent;
		TwitterCombo.init( apiKey, apiSecret );
	}
	
	public void SendTwit(string twitText){
		// Stored before branching because the login path posts it later from the static SendTweet.
		currTwit = twitText;
		if (TwitterCombo.isLoggedIn()){
			TwitterCombo.postStatusUpdate( twitText );
		}else{
			//Add event for sending tweet
			Prime31.TwitterManager.loginSucceededEvent += SendTweet;
			TwitterCombo.showLoginDialog();
		}
	}
	
	private static string currTwit;
	/// <summary>
	/// Posts the stored currTwit. The msg argument receives the login username and is not used.
	/// </summary>
	public static void SendTweet(string msg){
		TwitterCombo.postStatusUpdate( currTwit );
}
	
	/// <summary>
	/// Each setter replaces the single callback slot, and passing null removes it.
	/// </summary>
	public void SetOnTwitSent (System.Action function){
		OnTwitSent = function;
	}
	
	public void SetOnTwitFailed (System.Action function){
		OnTwitFailed = function;
	}
	
	public void SetOnTwitterLoginFailed (System.Action function){
		OnLoginFailed = function;
	}
	
	private void loginSucceeded( string username )
	{
	}
	
	private void loginFailed( string error )
	{
		if(OnLoginFailed != null){
			OnLoginFailed();
		}
	}	
	
	private void requestDidFailEvent( string error )
	{
		if(OnTwitFailed != null){
			OnTwitFailed();
		}
	}
	
	private void requestDidFinishEvent( object result )
	{
		if(result != null)
		{
			Prime31.Utils.logObject( result );
		}
		
		// Any finished request counts as a sent tweet, including one with a null result.
		if(OnTwitSent != null){
			OnTwitSent();
		}
	}
	
	private void tweetSheetCompletedEvent( bool didSucceed )
	{
	}
}
