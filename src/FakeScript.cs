/*
 * Fills a post-mission results screen once, in Start, from static values left in FacebookUnity and
 * Global: win or loss tint, coin rewards, rank stars, kill stats, level progress and the health
 * and armor bars. It also installs the share-reward handler in the static
 * SharePopup.OnShareComplete slot, replacing any handler already there, and allows leaving to the
 * menu. Nothing is refreshed after Start, so the screen is a snapshot of that moment.
 */
using UnityEngine;

public class FakeScript : MonoBehaviour {
    public GameObject BlueFade;
    public GameObject RedFade;
    public GameObject LvlBar;
    public IconPulse ExpIco;
    public TextMesh Lv, Exp;
    public TextMesh Rank;
    public GameObject RankSeal;
    public TextMesh Kills;
    public TextMesh Headshots;
    public TextMesh CriticalHits;
    public GameObject TapToExit;
    public TextMesh Hp;
    public GameObject HpBar;
    public TextMesh Armor;
    public GameObject ArmorBar;

    public TextMesh RewardSilverCoins;
    public TextMesh RewardGoldCoins;
    public TextMesh Bonus;
    public GameObject REWARD;

    public Material Rank3Material;
    public Material Rank4Material;

    public GameObject Rank2;
    public GameObject Rank3;
    public GameObject Rank4;
    public GameObject Rank5;

    public GameObject Rank2ShineMaterial;
    public GameObject Rank3ShineMaterial;
    public GameObject Rank4ShineMaterial;
    public GameObject Rank5ShineMaterial;
    public GameObject Rank51ShineMaterial;


    int RankNo = 1;

    float HPLeft, ArmorLeft;
    int HpSaved, ArmorSaved;

    void Start() {
        FacebookUnity.PostStory();
        FacebookUnity.RunFromFaceBook = false;
        // The handler reads FacebookUnity.BossMission and Mission when the share completes, not
        // now, and picks boss or normal share amounts for gold and silver. It then clears itself
        // and canShare, so a second completion callback pays nothing.
        SharePopup.OnShareComplete = delegate {
            if (FacebookUnity.BossMission) {
                VirtualCurrencyController.CreditVirtualCurrency(CurrencyEnum.GoldCoins.ToString(), BossMissionsData.GetMissionShareGold(FacebookUnity.Mission));
                VirtualCurrencyController.CreditVirtualCurrency(CurrencyEnum.NormalCoins.ToString(), BossMissionsData.GetMissionShareNormal(FacebookUnity.Mission));
            } else {
                VirtualCurrencyController.CreditVirtualCurrency(CurrencyEnum.GoldCoins.ToString(), MissionData.GetMissionShareGold(FacebookUnity.Mission));
                VirtualCurrencyController.CreditVirtualCurrency(CurrencyEnum.NormalCoins.ToString(), MissionData.GetMissionShareNormal(FacebookUnity.Mission));
            }
            SharePopup.OnShareComplete = null;
            SharePopupMenu.canShare = false;
        };

        GameplayMissionStatus.CanExitToMenu = true;

        // The blue or red fade and the reward panel follow the last session's result; on a loss
        // the reward panel stays hidden.
        BlueFade.SetActive(FacebookUnity.WinLastSesion);
        RedFade.SetActive(!FacebookUnity.WinLastSesion);
        REWARD.SetActive(FacebookUnity.WinLastSesion);

        RewardSilverCoins.text = FacebookUnity.RewardNormal.ToString();
        RewardGoldCoins.text = FacebookUnity.RewardGold.ToString();

        // Rank reveals are cumulative: rank N fades Rank2 through RankN to full alpha with zero
        // duration, so they appear at once. For example, rank 4 shows Rank2, Rank3 and Rank4,
        // while rank 1 or any value outside 1 to 5 shows none.
        switch (FacebookUnity.MissionRank) {
            case 1:
                break;
            case 2:
                iTween.FadeTo(Rank2, iTween.Hash("alpha", 1f, "time", 0.0f, "easetype", iTween.EaseType.linear));
                break;
            case 3:
                iTween.FadeTo(Rank2, iTween.Hash("alpha", 1f, "time", 0.0f, "easetype", iTween.EaseType.linear));
                iTween.FadeTo(Rank3, iTween.Hash("alpha", 1f, "time", 0.0f, "easetype", iTween.EaseType.linear));

                break;
            case 4:
                iTween.FadeTo(Rank2, iTween.Hash("alpha", 1f, "time", 0.0f, "easetype", iTween.EaseType.linear));
                iTween.FadeTo(Rank3, iTween.Hash("alpha", 1f, "time", 0.0f, "easetype", iTween.EaseType.linear));
                iTween.FadeTo(Rank4, iTween.Hash("alpha", 1f, "time", 0.0f, "easetype", iTween.EaseType.linear));

                break;
            case 5:
                iTween.FadeTo(Rank2, iTween.Hash("alpha", 1f, "time", 0.0f, "easetype", iTween.EaseType.linear));
                iTween.FadeTo(Rank3, iTween.Hash("alpha", 1f, "time", 0.0f, "easetype", iTween.EaseType.linear));
                iTween.FadeTo(Rank4, iTween.Hash("alpha", 1f, "time", 0.0f, "easetype", iTween.EaseType.linear));
                iTween.FadeTo(Rank5, iTween.Hash("alpha", 1f, "time", 0.0f, "easetype", iTween.EaseType.linear));


                break;
        }


        // HP
        HpBar.transform.localPosition = new Vector3(-34 + FacebookUnity.HpSaved / 100f * 134, 6, -1);
        // HpSaved is treated as a percentage: the bar scales to HpSaved/100 and its x moves from
        // -34 by the same fraction of 134, so 50 gives scale 0.5 and x = 33.
        HpBar.transform.localScale = new Vector3(FacebookUnity.HpSaved / 100f, 1.7f, 1);

        Kills.text = FacebookUnity.Kills.ToString();
        Headshots.text = FacebookUnity.Headshods.ToString();
        CriticalHits.text = FacebookUnity.CriticalHits.ToString();

        Lv.text = "Lv. " + Global.Lvl;
        // Shows progress within the current level as ExpForNextLv minus the experience still
        // missing. With ExpForNextLv 200, ExpToLvlUp 500 and Exp 420, it reads 200 - 80 = 120,
        // giving 120/200.
        Exp.text = (Global.ExpForNextLv() - (Global.ExpToLvlUp - Global.Exp)) + "/" + Global.ExpForNextLv();

        // At level 1 the raw Exp is the progress, while other levels use the same within-level
        // value as the text. The 1f factor makes the division floating point, so the fraction
        // isn't truncated.
        if (Global.Lvl == 1) {
            LvlBar.transform.localPosition = new Vector3((-34) + (Global.Exp * 1f / Global.ExpForNextLv()) * 134, 9, -1);
            LvlBar.transform.localScale = new Vector3(Global.Exp * 1f / Global.ExpForNextLv(), 1, 1);

        } else {
            LvlBar.transform.localPosition = new Vector3((-34) + ((Global.ExpForNextLv() - (Global.ExpToLvlUp - Global.Exp)) * 1f / Global.ExpForNextLv()) * 134, 9, -1);
            LvlBar.transform.localScale = new Vector3((Global.ExpForNextLv() - (Global.ExpToLvlUp - Global.Exp)) * 1f / Global.ExpForNextLv(), 1, 1);
        }

        // Armor
        Armor.text = Global.Armor + "/" + Global.ArmorMAX;
        // Uses the same -34 origin and 134 span as the other bars. Multiplying by 1f first makes
        // the division floating point, so 30 of 40 gives 0.75.
        ArmorBar.transform.localPosition = new Vector3(-34 + (1f * Global.Armor / Global.ArmorMAX) * 134, 6, -1);
        ArmorBar.transform.localScale = new Vector3(1f * Global.Armor / Global.ArmorMAX, 1, 1);
    }


}
