/*
 * Offers a free spin of the drum in exchange for a rewarded video. A tap through OnMouseUp or
 * Clicked first checks that the drum can spin. It then shows the video and subscribes VideoWatched
 * to the reward event if the ad manager has one ready, and shows an info popup otherwise. When the
 * reward event fires, VideoWatched grants the spin, logs the balances and the reward, sets
 * Clicker.lockTime and unsubscribes.
 */
using UnityEngine;
using Firebase.Analytics;

public class VideoSpinButton : MonoBehaviour
{
    public static bool VideoLoaded = false;
    public static bool VideoSystemEnabled = true;

    public DrumController drumController;

    private bool watched = false;

    public float Clicked()
    {
        // Returns 5 on every path, including when the drum cannot spin.
        if (!drumController.CanSpin()) return 5;
        // Set before the video is checked, so it is true even when a popup is shown instead of the
        // video.
        watched = true;
        if (VideoSystemEnabled)
        {
            if (AdManager.Instance.IsRewardedVideoReady())
            {
                AdManager.Instance.ShowRewardedVideo();
                // The handler subscribes to a static event, so this instance stays referenced
                // until VideoWatched, VideoFail or OnDestroy removes it.
                AddLiseners();
            }
            else
            {
                PopupController.instance.ShowInfoPopup("Video not available. \nCheck your internet connection \nor try again later.");
            }
        }
        else
        {
            PopupController.instance.ShowInfoPopup("Coming soon.");
        }
        return 5;
    }

    public void OnMouseUp()
    {
        if (!drumController.CanSpin()) return;
        watched = true;
        if (VideoSystemEnabled)
        {
            if (AdManager.Instance.IsRewardedVideoReady())
            {
                AdManager.Instance.ShowRewardedVideo();
                AddLiseners();
            }
            else
            {
                PopupController.instance.ShowInfoPopup("Video not available. \nCheck your internet connection \nor try again later.");
            }
        }
        else
        {
            PopupController.instance.ShowInfoPopup("Coming soon.");
        }
    }

    public void VideoWatched()
    {
        if (watched)
        {
            drumController.FreeSpin();
            // reward_id is the drum's item plus one, so item 0 is logged as 1.
            Parameter[] parameters =
                    {
                        new Parameter("soft_amount", VirtualCurrencyController.VirtualCurrencyBalance(CurrencyEnum.NormalCoins.ToString())),
                        new Parameter("hard_amount", VirtualCurrencyController.VirtualCurrencyBalance(CurrencyEnum.GoldCoins.ToString())),
                        new Parameter("reward_id", drumController.item + 1)
                    };

            FirebaseAnalytics.LogEvent("video_spin", parameters);
            Clicker.lockTime = 5;
            RemoveLiseners();
        }
        else VideoFail();
    }

    public void VideoFail()
    {
        PopupController.instance.ShowInfoPopup("Video not watched");
        RemoveLiseners();
    }

    private void AddLiseners()
    {
        // Removing the handler first keeps a repeated tap from subscribing it twice, which would
        // grant two spins for one reward.
        AdManager.RewardedVideoReceivedRewardEvent -= VideoWatched;
        AdManager.RewardedVideoReceivedRewardEvent += VideoWatched;
    }

    private void RemoveLiseners()
    {
        AdManager.RewardedVideoReceivedRewardEvent -= VideoWatched;
    }

    void OnDestroy()
    {
        RemoveLiseners();
    }
}
