/*
 * Offers a one-time starter gift with two reward sets: one granted at once and one granted after a
 * rewarded video. Start skips the offer when Global.GetStarterPack is already set. Otherwise Init
 * loads both sets from StarterGiftData and either grants the no-video set immediately or shows
 * both options. WatchVideoAd subscribes VideoWatched to the ad reward event. Both grant paths
 * credit the currencies, grant the weapon, deactivate the object and set GetStarterPack.
 */
using UnityEngine;

public class StarterGift : MonoBehaviour {


    /// <summary>
    /// Init fills these from StarterGiftData; GetNow grants the WithoutVideoAd values and
    /// VideoWatched grants the WithVideoAd values.
    /// </summary>
    int hardCurrencyWithoutVideoAd, hardCurrencyWithVideoAd, softCurrencyWithoutVideoAd, softCurrencyWithVideoAd,
        weaponIDWithoutVideoAd, weaponIDWithVideoAd;
    public TextMesh hardCurrencyWithoutVideoAdTextMesh, hardCurrencyWithVideoAdTextMesh, softCurrencyWithoutVideoAdTextMesh, softCurrencyWithVideoAdTextMesh;
    public SpriteRenderer weaponIDWithoutVideoAdSpriteRenderer, weaponIDWithVideoAdSpriteRenderer;
    /// <summary>
    /// WatchVideoAd sets this; VideoWatched grants the video reward only when it is true and
    /// otherwise reports failure.
    /// </summary>
    bool watched = false;

    public Transform[] AdNoadObjects;
    /// <summary>
    /// These are the start positions of the option objects, captured in Init before any swap.
    /// </summary>
    Vector3[] positions = new Vector3[2];

    void Start()
    {
        // Once the pack has been taken, the offer object disables itself and Init never runs.
        if (!Global.GetStarterPack)
        {
            Init();
        }
        else
            gameObject.SetActive(false);
    }


    public void Init()
    {

        for (int i = 0; i < AdNoadObjects.Length; i++)
        {
            positions[i] = AdNoadObjects[i].position;
        }

        hardCurrencyWithoutVideoAd = StarterGiftData.GetHardAmount(false);
        hardCurrencyWithVideoAd = StarterGiftData.GetHardAmount(true);
        softCurrencyWithoutVideoAd = StarterGiftData.GetSoftAmount(false);
        softCurrencyWithVideoAd = StarterGiftData.GetSoftAmount(true);
        weaponIDWithoutVideoAd = StarterGiftData.GetWeaponId(false);
        weaponIDWithVideoAd = StarterGiftData.GetWeaponId(true);
        // With no network, or a kill switch value of 2, the options are never shown and the
        // no-video gift is granted right away, which also deactivates this object.
        if (Application.internetReachability == NetworkReachability.NotReachable || KillSwitchManager.starterGift == 2)
        {
            GetNow();
        }
        else
        {

            // A kill switch value of 1 swaps the positions of the two option objects; any other
            // value keeps the scene layout.
            if (KillSwitchManager.starterGift == 1)
            {
                AdNoadObjects[0].position = positions[1];
                AdNoadObjects[1].position = positions[0];
            }
            hardCurrencyWithoutVideoAdTextMesh.text = hardCurrencyWithoutVideoAd.ToString();
            hardCurrencyWithVideoAdTextMesh.text = hardCurrencyWithVideoAd.ToString();
            softCurrencyWithoutVideoAdTextMesh.text = softCurrencyWithoutVideoAd.ToString();
            softCurrencyWithVideoAdTextMesh.text = softCurrencyWithVideoAd.ToString();
            // Without a WeaponSpriteController instance, both sprite renderers keep the sprite
            // they already had.
            if (WeaponSpriteController.instance != null)
            {
                // weaponSprites finds the gun by its ID. Only IDs from 1 to count pass.
                if (weaponIDWithoutVideoAd > 0 && weaponIDWithoutVideoAd <= WeaponSpriteController.instance.count)
                {
                    weaponIDWithoutVideoAdSpriteRenderer.sprite = WeaponSpriteController.instance.weaponSprites(weaponIDWithoutVideoAd);
                }
            }
            if (WeaponSpriteController.instance != null)
            {
                if (weaponIDWithVideoAd > 0 && weaponIDWithVideoAd <= WeaponSpriteController.instance.count)
                {
                    weaponIDWithVideoAdSpriteRenderer.sprite = WeaponSpriteController.instance.weaponSprites(weaponIDWithVideoAd);
                }
            }

            // Pressing back while the offer is open takes the no-video gift; the action clears
            // itself, and GetNow clears it as well.
            Global.BackAction = () =>
            {
                GetNow();
                Global.BackAction = null;
            };
        }


    }




    public void WatchVideoAd()
    {
        // The analytics event is logged before the readiness check, so it is recorded even when no
        // video is available.
        Firebase.Analytics.FirebaseAnalytics.LogEvent("ad_free_starter_gift");
        watched = true;
        // The listener is added right after ShowRewardedVideo is called.
        if (AdManager.Instance.IsRewardedVideoReady())
        {
            AdManager.Instance.ShowRewardedVideo();
            this.AddLiseners();
        }
        else
        {
            // When no video is ready, a popup appears and the offer stays open, but watched stays
            // true.
            PopupController.instance.ShowInfoPopup("Video not available. \nCheck your internet connection \nor try again later.", null);
        }
    }

    public void GetNow()
    {
        Firebase.Analytics.FirebaseAnalytics.LogEvent("get_free_starter_gift");
        // Credits gold coins with the hard amount and normal coins with the soft amount, then
        // grants the no-video weapon.
        VirtualCurrencyController.CreditVirtualCurrency(CurrencyEnum.GoldCoins.ToString(), hardCurrencyWithoutVideoAd);
        VirtualCurrencyController.CreditVirtualCurrency(CurrencyEnum.NormalCoins.ToString(), softCurrencyWithoutVideoAd);
        GunData.GunBuy(weaponIDWithoutVideoAd);
        gameObject.SetActive(false);
        // Setting this flag makes later Start calls deactivate the offer.
        Global.GetStarterPack = true;
        UpperBarcontroller.UpdateUpperBarStats();
        Global.BackAction = null;
        RemoveLiseners();

    }

    /// <summary>
    /// Handles AdManager's rewarded-video reward event and grants the video reward set the same way
    /// GetNow does, but logs no analytics event.
    /// </summary>
    public void VideoWatched()
    {
        if (watched)
        {

            VirtualCurrencyController.CreditVirtualCurrency(CurrencyEnum.GoldCoins.ToString(), hardCurrencyWithVideoAd);
            VirtualCurrencyController.CreditVirtualCurrency(CurrencyEnum.NormalCoins.ToString(), softCurrencyWithVideoAd);
            GunData.GunBuy(weaponIDWithVideoAd);
            this.RemoveLiseners();
            gameObject.SetActive(false);
            Global.GetStarterPack = true;
            UpperBarcontroller.UpdateUpperBarStats();
            RemoveLiseners();
            Global.BackAction = null;
        }
        else
        {
            VideoFail();

        }
    }

    /// <summary>
    /// Shows a failure popup and unsubscribes, leaving the offer object active.
    /// </summary>
    public void VideoFail()
    {
        PopupController.instance.ShowInfoPopup("Video not watched", null);
        RemoveLiseners();
    }



    /// <summary>
    /// Removing the handler before adding it keeps at most one VideoWatched subscription from this
    /// component.
    /// </summary>
    private void AddLiseners()
    {
        AdManager.RewardedVideoReceivedRewardEvent -= this.VideoWatched;
        AdManager.RewardedVideoReceivedRewardEvent += this.VideoWatched;
    }

    private void RemoveLiseners()
    {
        AdManager.RewardedVideoReceivedRewardEvent -= this.VideoWatched;
    }

    /// <summary>
    /// Unsubscribes so the static event does not keep a reference to a destroyed component.
    /// </summary>
    void OnDestroy()
    {
        RemoveLiseners();
    }
}
