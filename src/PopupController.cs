/*
 * Shows and dismisses the game's modal popups (gold and normal-coin purchase, not-enough-currency,
 * info, exit, level-up, suggestion and app rater) and routes their button clicks. Each Show method
 * fills in text and colour, stores the caller's callbacks in the shared Button1Action and
 * Button2Action fields, activates a panel, usually replaces Global.BackAction with a closer for
 * that panel, and sends an analytics event. Button1 and Button2 are the click entry points: they
 * hide the buy and info panels, run the stored callback and then clear it. Because the callback
 * fields are shared, the most recently shown popup owns them.
 */
using UnityEngine;
using System;

public class PopupController : MonoBehaviour 
{
    /// <summary>
    /// Set true by the affordable buy popups and false by the not-enough popups; this class only
    /// writes it.
    /// </summary>
    public static bool PlayCoins=true;

    public MenuController menuController;
	/// <summary>
	/// Shared by every popup: each Show call overwrites these, and Button1 or Button2 clears the
	/// one it runs.
	/// </summary>
	public Action Button1Action;
	public Action Button2Action;

	public GameObject BuyItemGoldPopup;
	public TextMesh BuyItemGoldPopupAmount;
	public TextMesh BuyItemGoldPopupDesc;

	public GameObject InfoPupup;
	public TextMesh InfoPopupDesc;

	public GameObject BuyItemNormalPopup;
	public TextMesh BuyItemNormalPopupAmount;
	public TextMesh BuyItemNormalPopupDesc;

    public LevelUP levelUP;

    public AudioSource LevelUpSound;

    public GameObject SuggestionPopup;
    public SpriteRenderer SuggestionPopupPlaceHolder;
    public Action SuggestionPopupAction;

    public GameObject ExitPopup;

    public GameObject AppRater;

    /// <summary>
    /// Per instance, so it starts false again whenever a new controller is created; ShowAppRater
    /// sets it.
    /// </summary>
    private bool ShowAppRaterInThisSesion=false;

    /// <summary>
    /// Persisted in PlayerPrefs under "RateGame" as 1 or 0, and a missing key reads as false. The
    /// setter saves immediately so the value is written at once rather than left to a later save.
    /// </summary>
    public bool RateGame
    {
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("RateGame", 1);
            }
            else
            {
                PlayerPrefs.SetInt("RateGame", 0);
            }
            PlayerPrefs.Save();
        }
        get
        {
            return PlayerPrefs.GetInt("RateGame", 0) == 1;
        }
    }

    /// <summary>
    /// True only when the rater has not been shown by this controller and RateGame is still false;
    /// after ShowAppRater it returns false until a new instance is created.
    /// </summary>
    public bool WillShowAppRater()
    {
        if (!ShowAppRaterInThisSesion && !RateGame)
        {
            return true;
        }
        return false;
    }

    public void ShowAppRater()
    {
        AppRater.SetActive(true);

        // This back handler only hides the rater and leaves itself in Global.BackAction.
        Global.BackAction = () =>
        {
            AppRater.SetActive(false);
        };

        ShowAppRaterInThisSesion = true;
    }

	/// <summary>
	/// Affordable gold purchase with a fixed question text and the amount in white; back hides the
	/// panel without running either callback.
	/// </summary>
	public void ShowBuyItemGoldPopup(int Amount,Action b1,Action b2)
	{
        PlayCoins = true;
		BuyItemGoldPopupDesc.text = "Do you want to buy this item? \n It cost:";
        BuyItemGoldPopupAmount.text = Amount.ToString();
        BuyItemGoldPopupAmount.color = new Color(1f, 1f, 1f);
		Button1Action = b1;
		Button2Action = b2;
		BuyItemGoldPopup.SetActive(true);
		Global.BackAction = () 
        =>{
			BuyItemGoldPopup.SetActive(false);
		};

        SwrveEventsController.SendEvent("navigation.popup.buy_item_gold_popup");
	}

	/// <summary>
	/// Same as the three-argument overload except that the caller supplies the description text.
	/// </summary>
	public void ShowBuyItemGoldPopup(int Amount,Action b1,Action b2,string desc)
	{
        PlayCoins = true;
		BuyItemGoldPopupDesc.text = desc;
		BuyItemGoldPopupAmount.text = Amount.ToString ();
		BuyItemGoldPopupAmount.color = new Color(1f,1f,1f);
		Button1Action = b1;
		Button2Action = b2;
		BuyItemGoldPopup.SetActive(true);
		Global.BackAction = () 
        =>{
			BuyItemGoldPopup.SetActive(false);
		};

        SwrveEventsController.SendEvent("navigation.popup.buy_item_gold_popup");
	}

	/// <summary>
	/// Normal-coin counterpart on its own panel; its analytics name says silver.
	/// </summary>
	public void ShowBuyItemNormalPopup(int Amount,Action b1,Action b2,string desc)
	{
        PlayCoins = true;
		BuyItemNormalPopupDesc.text = desc;
		BuyItemNormalPopupAmount.text = Amount.ToString ();
		BuyItemNormalPopupAmount.color = new Color(1f,1f,1f);
		Button1Action = b1;
		Button2Action = b2;
		BuyItemNormalPopup.SetActive(true);
		Global.BackAction = () 
        =>{
			BuyItemNormalPopup.SetActive(false);
		};

        SwrveEventsController.SendEvent("navigation.popup.buy_item_silver_popup");
	}

	/// <summary>
	/// Shortfall version: the amount turns red (0.69, 0.1, 0.04), PlayCoins becomes false and the
	/// static BankItemsController.BankFocus is set to 1 before the panel shows.
	/// </summary>
	public void ShowBuyItemNoEnoughtGoldPopup(int Amount,Action b1,Action b2)
	{
        PlayCoins = false;
        BankItemsController.BankFocus = 1;
		BuyItemGoldPopupDesc.text = "You don't have enough gold!";
		BuyItemGoldPopupAmount.text = Amount.ToString ();
        BuyItemGoldPopupAmount.color = new Color(0.69f, 0.1f, 0.04f);
		Button1Action = b1;
		Button2Action = b2;
		BuyItemGoldPopup.SetActive(true);
		Global.BackAction = () 
        =>{
			BuyItemGoldPopup.SetActive(false);
		};

        SwrveEventsController.SendEvent("navigation.popup.buy_item_no_enought_gold_popup");
	}

	public void ShowBuyItemNoEnoughtGoldPopup(int Amount,Action b1,Action b2,string desc)
	{
        PlayCoins = false;
        BankItemsController.BankFocus = 1;
		BuyItemGoldPopupDesc.text = desc;
		BuyItemGoldPopupAmount.text = Amount.ToString ();
        BuyItemGoldPopupAmount.color = new Color(0.69f, 0.1f, 0.04f);
		Button1Action = b1;
		Button2Action = b2;
		BuyItemGoldPopup.SetActive(true);
		Global.BackAction = () 
        => {
			BuyItemGoldPopup.SetActive(false);
		};

        SwrveEventsController.SendEvent("navigation.popup.buy_item_no_enought_gold_popup");
	}

	/// <summary>
	/// Same as the gold shortfall but on the normal panel, with BankFocus set to 6.
	/// </summary>
	public void ShowBuyItemNoEnoughtNormalPopup(int Amount,Action b1,Action b2,string desc)
	{
        PlayCoins = false;
        BankItemsController.BankFocus = 6;
		BuyItemNormalPopupDesc.text = desc;
		BuyItemNormalPopupAmount.text = Amount.ToString ();
        BuyItemNormalPopupAmount.color = new Color(0.69f, 0.1f, 0.04f);
		Button1Action = b1;
		Button2Action = b2;
		BuyItemNormalPopup.SetActive(true);
		Global.BackAction = () 
        =>{
			BuyItemNormalPopup.SetActive(false);
		};

        SwrveEventsController.SendEvent("navigation.popup.buy_item_no_enought_silver_popup");
	}

	/// <summary>
	/// b1 defaults to null, so Button1 then only closes the popup. The back handler checks for a
	/// destroyed panel, which Unity's == reports as null.
	/// </summary>
	public void ShowInfoPopup(string desc,Action b1 = null)
	{
        InfoPopupDesc.text = desc;
        Button1Action = b1;
        InfoPupup.SetActive(true);
        Global.BackAction = () =>
        {
            if (InfoPupup != null)
            {
                InfoPupup.SetActive(false);
            }
        };
        SwrveEventsController.SendEvent("navigation.popup.info_popup");
	}

    /// <summary>
    /// Leaves Global.BackAction untouched, so back does not close this panel and any earlier
    /// handler stays in place.
    /// </summary>
    public void ShowInfoPopupNoBack(string desc, Action b1)
    {
        InfoPopupDesc.text = desc;
        Button1Action = b1;
        InfoPupup.SetActive(true);

        SwrveEventsController.SendEvent("navigation.popup.info_popup");
    }


    /// <summary>
    /// Toggles the exit panel; the analytics event is sent only when it opens.
    /// </summary>
    public void ShowExitPopup()
    {
        if (!ExitPopup.activeSelf)
        {
            ExitPopup.SetActive(true);
            SwrveEventsController.SendEvent("navigation.popup.exit_popup");
        }
        else
        {
            ExitPopup.SetActive(false);
        }
    }

    /// <summary>
    /// Reward counts are shown as "x" plus the number, so 250 silver becomes "x250". The boost,
    /// first and second unlock slots each appear only when their sprite is non-null, and the boost
    /// text is always "x3". ChcekIt is stored on the LevelUP component, not in Button1Action.
    /// </summary>
    public void ShowLevelUp(int SilverCoins, int GoldCons, Sprite Boost, Sprite FirstSprite, Sprite SecondSprite, Action ChcekIt)
    {
        SwrveEventsController.SendEvent("gameplay.player.level_up");

        if (LevelUpSound != null)
        {
            LevelUpSound.Play();
        }
        levelUP.gameObject.SetActive(true);
        levelUP.SilverReward.text = "x" + SilverCoins.ToString();
        levelUP.GoldReward.text = "x" + GoldCons.ToString();
        levelUP.ChcekItButton = ChcekIt;

        if(Boost!=null)
        {
            levelUP.BoostRewardObj.SetActive(true);
            levelUP.BoostAmount.text="x3";
            levelUP.BoostSptiteplaceHolder.sprite=Boost;
            
        }
        else
        {
            levelUP.BoostRewardObj.SetActive(false);
        }

        if(FirstSprite!=null)
        {
            levelUP.UnlockItems.SetActive(true);
            levelUP.FirstItemUnlockedSprite.sprite=FirstSprite;
            
        }
        else
        {
            levelUP.UnlockItems.SetActive(false);
        }
        if (SecondSprite != null)
        {
            levelUP.SecondUnlockItems.SetActive(true);
            levelUP.SecondItemUnlockedSprite.sprite = SecondSprite;
            
        }
        else
        {
            levelUP.SecondUnlockItems.SetActive(false);
        }

        // Unlike the buy popups' back handlers, this one also clears Global.BackAction after
        // hiding the panel.
        Global.BackAction = () =>
        {
            levelUP.gameObject.SetActive(false);
            Global.BackAction = null;
        };
    }
    public void ShowSuggestionPopup(Sprite sprite,Action action)
    {
        SuggestionPopup.SetActive(true);
        SuggestionPopupAction = action;
        SuggestionPopupPlaceHolder.sprite = sprite;

        Global.BackAction = () =>
        {
            SuggestionPopup.SetActive(false);
            Global.BackAction = null;
        };
    }

    /// <summary>
    /// Only hides the panel; SuggestionPopupAction and Global.BackAction stay as
    /// ShowSuggestionPopup set them.
    /// </summary>
    public void CloseSuggestionPopup()
    {
        SuggestionPopup.SetActive(false);
    }

    /// <summary>
    /// Runs the stored action before hiding. The action is not cleared, so a second call runs it
    /// again.
    /// </summary>
    public void CheckItSuggestionPopup()
    {
        if(SuggestionPopupAction!=null)
        {
            SuggestionPopupAction.Invoke();
        }
        SuggestionPopup.SetActive(false);
    }

    /// <summary>
    /// Each Awake overwrites the static instance, so the last controller to wake is the one reached
    /// through it.
    /// </summary>
    void Awake()
	{
        instance=this;
	}

	/// <summary>
	/// While the game is not paused (timeScale 0), adds half a second to Clicker.lockTime. Popups
	/// are hidden and BackAction cleared before the callback runs, so a panel the callback opens is
	/// not hidden by this click; the field is cleared afterwards.
	/// </summary>
	public void Button1()
	{
        if(Time.timeScale!=0)
        {
            Clicker.lockTime += 0.5f;
        }
		HidePopup ();
		if(Button1Action!=null)
		{
			Button1Action.Invoke();
		}
        Button1Action = null;
	}

    /// <summary>
    /// Runs Button1Action but leaves the panel open and the action stored, so repeated clicks run
    /// it again.
    /// </summary>
    public void Button1NoHide()
    {
        if (Time.timeScale != 0)
        {
            Clicker.lockTime += 0.5f;
        }
        if (Button1Action != null)
        {
            Button1Action.Invoke();
        }
    }

    public void Button2()
	{
        if (Time.timeScale != 0)
        {
            Clicker.lockTime += 0.5f;
        }
		HidePopup ();
		if(Button2Action!=null)
		{
			Button2Action.Invoke();
		}
        Button2Action = null;
	}

	/// <summary>
	/// Clears Global.BackAction and hides the two buy panels and the info panel only; the level-up,
	/// suggestion, exit and rater panels are not touched.
	/// </summary>
	private void HidePopup()
	{
        Global.BackAction = null;
		BuyItemNormalPopup.SetActive(false);
		BuyItemGoldPopup.SetActive(false);
		InfoPupup.SetActive(false);
    }

    /// <summary>
    /// Passes msg to MenuController.ShowShopBank; it defaults to an empty string.
    /// </summary>
    public void GoToShop(string msg="")
    {
        menuController.ShowShopBank(msg);
    }

    public static PopupController instance;
}
