/*
 * Runs one gameplay mission from scene start to the results screen. Start sends begin events,
 * resets the per-mission static counters, picks and shows any daily reward bonus, waits while
 * isPause is set, then calls StartMission, which loads the mission settings and a hired mercenary
 * and enables the wave manager. Each frame, Update advances the mission timers and checks the
 * current mode's win condition and the player's death. A win, a declined revive or an exit calls
 * StopGame and then the EndGame coroutine, which saves gun and stat state, grades the result,
 * scales the rewards and credits them. Intro and outro run on Invoke timers that SkipIntroOutro
 * can cancel, and static flags such as isPause and inGame are shared with other classes.
 */
using System;
using System.Collections;
using UnityEngine;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Start assigns this to the running controller, so code that reads it before that still sees
    /// whatever was assigned earlier.
    /// </summary>
    public static GameController instance;

    public GameObject IntroOutro;

    /// <summary>
    /// Dead and StopGame set this to true and ReviveOk clears it. Start waits while it is true, and
    /// Update only counts time and checks win or death while it is false.
    /// </summary>
    public static bool isPause;
    /// <summary>
    /// StartMission sets this to true. Together with isPause, it gates the per-frame timers and
    /// condition checks in Update.
    /// </summary>
    public static bool inGame;
    public static bool InShop;

    public PlayerController playercontroller;
    public GUIController guicontroller;
    public GameplayMissionStatus gameplayMissionStatus;
    public HintsController hintsController;
    public BuyItemHUDController buyItemHUDController;
    public BuySilverHUDController buySilverHUDController;

    public GameObject Fog;
    public GameObject Rain;
    public GameObject Snow;

    public WaveManagerv2 wavemanager;
    public GameModeEnum gamemode;
    public GameDifficultyEnum difficulty;
    /// <summary>
    /// This is the kill target for KillMode. LoadMission reads it from MissionData for the current
    /// difficulty and mission.
    /// </summary>
    public int EnemyToKill;
    /// <summary>
    /// This holds the seconds left in SurviveMode. Update counts it down in every mode, but only
    /// the SurviveMode check reads it.
    /// </summary>
    public float TimeToSurvive;

    public CameraController cameraController;

    /// <summary>
    /// This shows the short countdown messages that UpdateRequiremen writes into its text.
    /// </summary>
    public CountingObj countingObj = null;
    public SharePopup sharePopup = null;

    public AutoAimViewFinder autoAimViewFinder;
    public GameObject NormalViewFinder;
    public GameObject AutoAimSwitch;

    /// <summary>
    /// EndGame multiplies this on the Day2, Day4 and Day5 daily rewards, whether the mission was
    /// won or lost.
    /// </summary>
    public int Exp;

    /// <summary>
    /// This is the last remaining count shown, so the countdown message appears only once per value
    /// instead of every frame.
    /// </summary>
    int Msg;

    /// <summary>
    /// EnemyKilled, Headshots, CriticalHits, Shots and Hits are added to the Global totals in
    /// EndGame. Shots is the divisor for the headshot and hit percentages.
    /// </summary>
    public int EnemyKilled;
    public int Headshots;
    public int CriticalHits;
    public int Shots;
    public int Hits;

    public GameObject MerceneryPlaceHolder;
    /// <summary>
    /// LoadMercenary indexes this by the hired mercenary number minus one.
    /// </summary>
    public GameObject[] Mercerys;
    public MercenaryAIController MercenaryHired;

    public static bool isInGame;
    public GameObject Revive;
    public bool resumetointro;
    public bool TurnOnIntro = true;
    /// <summary>
    /// This records which sequence SkipIntroOutro should end. It is NOPE when neither the intro nor
    /// the outro is playing.
    /// </summary>
    IntroOutroEnum introOutroEnum;

    //Boss Mode
    public GameObject BossSpawnPlaceHolder;
    /// <summary>
    /// LoadMission picks the boss prefab by MissionToRun % 2, so only the first two entries are
    /// ever spawned.
    /// </summary>
    public GameObject[] Bosses;
    /// <summary>
    /// This is the boss spawned for KillBoss mode. Its HP reaching zero is the win condition.
    /// </summary>
    public BossController BossToKill;

    /// <summary>
    /// StartMission replaces this with a fresh ten-slot array. AddShootingDownObjects fills the
    /// first empty slot, and StopGame destroys every entry.
    /// </summary>
    public GameObject[] ShootingDownObjects;

    public GameObject GunCamera;

    /// <summary>
    /// LoadMission overwrites this from MissionData before any reward or wave lookup uses it.
    /// </summary>
    public int Mission = 7;
    public int Missiontxt = 7;
    public ShowMissionComplete showMissionComplete;

    public GameObject[] TutorialPages;
    public GameObject HealMercenaryButton;


    public GameObject SkipIntroOutroButton;

    public AudioSource Win;
    public AudioSource Lose;
    /// <summary>
    /// PlayLowHpSound plays one entry from this array, chosen at random.
    /// </summary>
    public AudioSource[] LowHpSound;
    public AudioSource MercenaryDying;

    public GameObject ExitPopup;

    /// <summary>
    /// Start instantiates each of these at the world origin.
    /// </summary>
    public GameObject[] TestObjs;



    /// <summary>
    /// The per-mission counters from TimeInMission to RevivePurchased are zeroed by ResetSwrveProp
    /// at the start of each mission. TimeInMission grows only while the game is unpaused and in a
    /// mission.
    /// </summary>
    public static float TimeInMission;
    public static int GrenadeUsed;
    public static int MedkitUsed;
    public static int AmmoPacksBought;
    public static int ReloadsDone;
    /// <summary>
    /// These wave difficulty multipliers are reset to 1.0 at each mission start.
    /// </summary>
    public static float NorWaveDifficulty = 1.0f;
    public static float AlertWaveDifficulty = 1.0f;
    public static int EqualMinHealth;
    /// <summary>
    /// Dead increments this each time the revive prompt opens.
    /// </summary>
    public static int PopUpRevive;
    public static int RevivePurchased;
    public static bool EqualMinHealthBool;
    /// <summary>
    /// While this hint is active, ResumeButton hides the pause panel but leaves time stopped.
    /// </summary>
    public GameObject GrenadeHint;


    /// <summary>
    /// Clears the per-mission analytics counters and puts both wave multipliers back to 1.0. Start
    /// calls it so values from the previous mission do not carry over.
    /// </summary>
    void ResetSwrveProp()
    {
        NorWaveDifficulty = 1.0f;
        AlertWaveDifficulty = 1.0f;
        TimeInMission = 0;
        GrenadeUsed = 0;
        MedkitUsed = 0;
        AmmoPacksBought = 0;
        ReloadsDone = 0;
        PopUpRevive = 0;
        RevivePurchased = 0;
    }
    // Use this for initialization
    IEnumerator Start()
    {
        SwrveEventsController.SendEvent("gameplay.begin");
        isInGame = true;

        // Queued events are written out right after the begin event, before any mission setup.
        SwrveEventsController.SaveQueuedEventsToDisk();
        // The overheat UI follows a ResourceManager setting, and keeps its scene state when no
        // ResourceManager exists.
        if (ResourceManager.instance != null)
        {
            guicontroller.OverHeatGo.SetActive(ResourceManager.instance.overheat_mechanics);
        }

        // The event name carries the mission number; for example, mission 3 gives
        // "gameplay.3.begin".
        SwrveEventsController.SendEvent("gameplay." + MissionData.MissionToRun.ToString()+".begin");
        SharePopup.Share = false;
        Global.GameCounterInRow++;
        ResetSwrveProp();
        // The instance is published only after the events and resets above have run.
        instance = this;
        NorWaveDifficulty = 1.0f;
        AlertWaveDifficulty = 1.0f;
        GrenadeUsed = 0;

        MedkitUsed = 0;

        TimeInMission = 0f;

        // This caps the frame rate at 30 for the whole application, not just this scene.
        Application.targetFrameRate = 30;

        for (int i = 0; i < TestObjs.Length; i++)
        {
            Instantiate(TestObjs[i], Vector3.zero, transform.localRotation);
        }

        // Any back handler left over from the menus is dropped so Escape does not run it in game.
        Global.BackAction = null;
        HealMercenaryButton.SetActive(false);



        // In this case the coroutine goes straight to EndGame without starting a mission.
        if (FacebookUnity.RunFromFaceBook)
        {
            StartCoroutine("EndGame");
        }
        else
        {
            // The reward number is read before GetReward and stored in dailyReward, which EndGame
            // applies later. Each bonus text matches the multiplier applied there; for example,
            // Day3 triples coins.
            if (DailyRewardController.CanGetDailyReward())
            {
                int RewardNo = DailyRewardController.GetRewardNo();
                dailyReward = (DailyRewardEnum)RewardNo;

                DailyRewardController.GetReward();


                switch (dailyReward)
                {
                    case (DailyRewardEnum.Day1):
                        {
                            guicontroller.BonusText.text = "Silver x2";
                        }
                        break;
                    case (DailyRewardEnum.Day2):
                        {
                            guicontroller.BonusText.text = "XP x2";
                        }
                        break;
                    case (DailyRewardEnum.Day3):
                        {
                            guicontroller.BonusText.text = "Silver x3";
                        }
                        break;
                    case (DailyRewardEnum.Day4):
                        {
                            guicontroller.BonusText.text = "XP x3";
                        }
                        break;
                    case (DailyRewardEnum.Day5):
                        {
                            guicontroller.BonusText.text = "Silver+XP x4";
                        }
                        break;
                }

                guicontroller.Bonus.SetActive(true);
            }
            else
            {
                guicontroller.Bonus.SetActive(false);
            }


            // The coroutine waits one frame at a time until isPause has been cleared elsewhere.
            while (isPause)
                yield return null;

            // The HUD and the status panel are hidden first, and StartMission turns the HUD back
            // on.
            guicontroller.gameObject.SetActive(false);
            gameplayMissionStatus.gameObject.SetActive(false);
            StartMission();
        }
    }

    public void StartIntro()
    {

        // The handler is added with += so it joins any existing one. On back, it skips the intro
        // and then clears itself.
        Global.BackAction += () =>
        {
            SkipIntroOutro();
            Global.BackAction = null;
        };
        guicontroller.gameObject.SetActive(false);
        gameplayMissionStatus.gameObject.SetActive(false);
        introOutroEnum = IntroOutroEnum.INTRO;
        playercontroller.gameObject.SetActive(false);
        SkipIntroOutroButton.SetActive(true);
        GunCamera.SetActive(false);
        // Intro returns the sequence length in seconds, and StartMission is scheduled after that
        // delay.
        IIntroOutro io = IntroOutro.GetComponent(typeof(IIntroOutro)) as IIntroOutro;
        float time = io.Intro();

        Invoke("StartMission", time);

        // In the tutorial, StartMission leaves the waves off, so they start 11 seconds after the
        // intro begins, whatever the intro's length.
        if(MenuController.IsTutorial)
        {
            Invoke("StartWaveManager", 11);
        }
    }

    void StartOutro()
    {
        // The completion banner and the win sound play first. The outro follows two seconds later
        // in StartOutro2.
        showMissionComplete.Show();

        Win.Play();
        Invoke("StartOutro2", 2.0f);
    }

    void StartOutro2()
    {
        // Unlike StartIntro, this assigns with = and so replaces any existing back handler.
        Global.BackAction = () =>
        {
            SkipIntroOutro();
            Global.BackAction = null;
        };
        showMissionComplete.gameObject.SetActive(false);
        introOutroEnum = IntroOutroEnum.OUTRO;
        playercontroller.gameObject.SetActive(false);
        SkipIntroOutroButton.SetActive(true);
        guicontroller.gameObject.SetActive(false);
        gameplayMissionStatus.gameObject.SetActive(false);
        GunCamera.SetActive(false);

        IIntroOutro io = IntroOutro.GetComponent(typeof(IIntroOutro)) as IIntroOutro;
        // Outro returns its length, and StartEndGame runs after that delay unless SkipIntroOutro
        // cancels it.
        float time = io.Outro();

        Invoke("StartEndGame", time);
    }

    void StartEndGame()
    {
        // This restores the HUD, clears the intro/outro state and hands over to the EndGame
        // coroutine.
        Global.BackAction = null;
        guicontroller.gameObject.SetActive(true);
        introOutroEnum = IntroOutroEnum.NOPE;
        SkipIntroOutroButton.SetActive(false);
        this.StartCoroutine(EndGame());
    }

    void StartMission()
    {
        // StartMission is reached from Start, from the intro Invoke or from SkipIntroOutro.
        Global.BackAction = null;
        introOutroEnum = IntroOutroEnum.NOPE;
        playercontroller.gameObject.SetActive(true);
        SkipIntroOutroButton.SetActive(false);
        GunCamera.SetActive(true);
        // A fresh array drops any references left from a previous run of this method.
        ShootingDownObjects = new GameObject[10];
        guicontroller.gameObject.SetActive(true);
        gameplayMissionStatus.gameObject.SetActive(false);
        // LoadMission must run before the waves start, because it sets the mode, the targets and
        // wavemanager.Mission.
        LoadMission();
        LoadMercenary();
        // In the tutorial, the waves wait for StartWaveManager or for a skip.
        if (!MenuController.IsTutorial)
            wavemanager.gameObject.SetActive(true);
        inGame = true;
    }

    void StartWaveManager()
    {
        // This starts the tutorial timers that Update accumulates.
        TutorialController.bool_time_to_pass_InGame = true;
        if (MenuController.IsTutorial)
        {
            TutorialController.bool_time_to_pass_minus_directions_InGame = true;
        }
        wavemanager.gameObject.SetActive(true);
    }


    // Update is called once per frame
    void Update()
    {
        // The timers add scaled deltaTime, so they stop while timeScale is 0.
        if (TutorialController.bool_time_to_pass_InGame == true)
        {
            TutorialController.time_to_pass_InGame += Time.deltaTime;
        }
        if (TutorialController.bool_time_to_pass_minus_directions_InGame == true)
        {
            TutorialController.time_to_pass_minus_directions_InGame += Time.deltaTime;
        }
        // Escape (also the Android back key) is handled in priority order. It is ignored when the
        // back button is disabled. Otherwise it closes the share popup, or runs the one-shot
        // BackAction, or closes the silver shop and the in-game shop and restarts time, or else
        // toggles pause.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!MenuController.BackButtonActive)
            {
                return;
            }
            if (sharePopup.gameObject.activeSelf)
            {
                sharePopup.gameObject.SetActive(false);
                return;
            }
            else
                if (Global.BackAction != null)
            {
                // The action runs once and is then cleared.
                Global.BackAction();
                Global.BackAction = null;
            }
            else
                if (guicontroller.InGameShop.activeSelf && buySilverHUDController.gameObject.activeSelf)
                {
                    buySilverHUDController.gameObject.SetActive(false);
                    guicontroller.InGameShop.SetActive(false);
                    Time.timeScale = 1.0f;
                }
                else
                    if (!guicontroller.PauseButton.activeSelf)
                    {
                        if (!isPause)
                            PauseButton();
                    }
                    else
                    {
                        ResumeButton();
                    }
        }


        // From tutorial page 14 on, only TutorialPages[TutorialPage - 14] is shown. For example,
        // page 16 shows index 2 and hides the rest, and a page past the array hides them all.
        if (MenuController.IsTutorial && MenuController.TutorialPage >= 14)
        {
            for (int i = 0; i < TutorialPages.Length; i++)
            {
                if (i == (MenuController.TutorialPage - 14))
                {
                    TutorialPages[i].SetActive(true);
                }
                else
                    TutorialPages[i].SetActive(false);
            }
        }


        // Mission time and win or death checks run only while unpaused and after StartMission.
        if (!isPause && inGame)
        {
            TimeInMission += Time.deltaTime;
            TimeToSurvive -= Time.deltaTime;
            UpdateRequiremen();

        }
    }

    /// <summary>
    /// This checks the current mode's win condition first and then the player's death, once per
    /// unpaused frame.
    /// </summary>
    void UpdateRequiremen()
    {
        switch (gamemode)
        {
            case (GameModeEnum.KillMode):
                {
                    // The remaining count is EnemyToKill minus EnemyKilled. For example, with a
                    // target of 30 and 26 kills, "4 zombie demons left!" shows once, and shows
                    // again when the count reaches 3.
                    if (EnemyToKill - EnemyKilled <= 5 && Msg != EnemyToKill - EnemyKilled)
                    {
                        Msg = EnemyToKill - EnemyKilled;
                        if (EnemyToKill - EnemyKilled == 1)
                            countingObj.text.text = (EnemyToKill - EnemyKilled).ToString() + " zombie demon left!";
                        else
                            countingObj.text.text = (EnemyToKill - EnemyKilled).ToString() + " zombie demons left!";
                        countingObj.Show();
                    }
                    if (EnemyKilled >= EnemyToKill)
                    {
                        //Win
                        StopGame();
                        this.StartCoroutine(EndGame());
                    }
                }
                break;
            case (GameModeEnum.SurviveMode):
                {
                    // The seconds are truncated; for example, 4.7 shows "4 seconds left!" until
                    // the value drops below 4.
                    if (TimeToSurvive <= 5 && Msg != (int)TimeToSurvive)
                    {
                        Msg = (int)TimeToSurvive;
                        if ((int)TimeToSurvive == 1)
                            countingObj.text.text = ((int)TimeToSurvive).ToString() + " second left!";
                        else
                            countingObj.text.text = ((int)TimeToSurvive).ToString() + " seconds left!";
                        countingObj.Show();
                    }
                    if (TimeToSurvive <= 0)
                    {
                        //Win
                        StopGame();
                        this.StartCoroutine(EndGame());
                    }
                }
                break;
            case (GameModeEnum.KillBoss):
                {
                    // This needs a spawned boss, which LoadMission creates only in KillBoss mode.
                    if (BossToKill != null && BossToKill.HP <= 0)
                    {
                        //Win
                        StopGame();
                        this.StartCoroutine(EndGame());
                    }
                }
                break;
        }

        // HP is truncated before the test, so 0.9 counts as dead.
        if ((int)playercontroller.HP <= 0)
        {
            Dead();
        }
    }

    public void PauseButton()
    {
        // Pausing is refused while either shop panel is open.
        if (guicontroller.InGameShop.activeSelf || buySilverHUDController.gameObject.activeSelf)
        {
            return;
        }
        // In the tutorial, pausing on page 19 moves the tutorial to page 20.
        if (MenuController.IsTutorial && MenuController.TutorialPage == 19)
        {
            MenuController.TutorialPage = 20;
        }
        Time.timeScale = 0.0f;
        guicontroller.PauseButton.SetActive(true);
    }

    // The in-game settings live on the pause panel.
    public void ActivateInGameSettings()
    {
        PauseButton();
    }

    public void ResumeButton()
    {
        // The two checks run in sequence, so page 20 goes to 21 and then straight to 22 in one
        // call.
        if (MenuController.IsTutorial && MenuController.TutorialPage == 20)
        {
            MenuController.TutorialPage = 21;
        }
        if (MenuController.IsTutorial && MenuController.TutorialPage == 21)
        {
            MenuController.TutorialPage = 22;
        }

        if (!GrenadeHint.activeSelf)
            Time.timeScale = 1.0f;
        guicontroller.PauseButton.SetActive(false);
    }

    public void ExitButton()
    {
        if (!MenuController.IsTutorial)
        {
            // Outside the tutorial, HP is forced to 0 so that EndGame records the exit as a loss
            // with no coins.
            playercontroller.HP = 0;
            Time.timeScale = 1;
            StopGame();
            this.StartCoroutine(EndGame());
        }
        else
        {
            // In the tutorial, a confirmation popup opens instead, and Escape closes it through
            // BackAction.
            ExitPopup.SetActive(true);
            Global.BackAction = () =>
                {
                    Global.BackAction = null;
                    ExitPopup.SetActive(false);
                };
        }
    }

    void Dead()
    {
        // The revive costs 5 gold coins, the same amount ReviveOk debits, so the prompt is offered
        // only when the player can pay.
        if (VirtualCurrencyController.VirtualCurrencyBalance(CurrencyEnum.GoldCoins.ToString()) >= 5)
        {
            //Revive
            Time.timeScale = 0;
            // Setting isPause stops Update, so Dead is not called again while the prompt is open.
            isPause = true;
            PopUpRevive++;
            Revive.SetActive(true);
        }
        else
        {
            //End Game
            SwrveEventsController.SendEvent("gameplay.no_premium.dead");
            StopGame();
            this.StartCoroutine(EndGame());
        }
    }

    /// <summary>
    /// This ends the mission at once: the waves stop, every enemy on the map dissolves and is
    /// frozen, and tracked shooting-down objects are destroyed.
    /// </summary>
    void StopGame()
    {
        wavemanager.gameObject.SetActive(false);
        for (int i = 0; i < wavemanager.EnemysOnMap.Length; i++)
        {
            if (wavemanager.EnemysOnMap[i] != null)
            {
                wavemanager.EnemysOnMap[i].GetComponent<EnemyController>().StartDissolveAnim();
                wavemanager.EnemysOnMap[i].GetComponent<EnemyController>().HP = 0;
                wavemanager.EnemysOnMap[i].GetComponent<EnemyController>().AI = EnemyAI.Stop;
                // The 3-second delay before Destroy leaves time for the dissolve animation to
                // play.
                Destroy(wavemanager.EnemysOnMap[i], 3.0f);
            }
        }

        for (int i = 0; i < ShootingDownObjects.Length; i++)
        {
            Destroy(ShootingDownObjects[i]);
        }

        // This stops the per-frame checks in Update.
        isPause = true;
    }


    IEnumerator EndGame()
    {
        SwrveEventsController.SendEvent("gameplay.end");
        TutorialController.bool_time_to_pass_InGame = false;
        guicontroller.GameInterface.SetActive(false);
        // Waiting one frame lets the hidden interface take effect before the result is worked out.
        yield return null;

        VirtualCurrencyController.SendToSwrveCurrency();

        if (MenuController.IsTutorial)
        {
            // Finishing the tutorial, whether won or lost, is saved to PlayerPrefs and ends
            // tutorial mode.
            PlayerPrefs.SetInt("TutorialDone", 1);
            PlayerPrefs.Save();
            MenuController.IsTutorial = false;

            SwrveEventsController.SendEvent("tutorial.game.finished");
        }

        float NormalReward = 0;
        float GoldReward = 0;

        if (gamemode == GameModeEnum.KillBoss)
        {
            // Boss missions read their rewards from BossMissionsData, and all other modes read
            // from MissionData.
            NormalReward = BossMissionsData.GetNormalCoinsReward(difficulty, Mission);
            GoldReward = BossMissionsData.GetGoldCoinsReward(difficulty, Mission);
        }
        else
        {
            NormalReward = MissionData.GetNormalCoinsReward(difficulty, Mission);
            GoldReward = MissionData.GetGoldCoinsReward(difficulty, Mission);
        }


        if (playercontroller.PrimaryGun != null)
        {
            // The saved ammo is the reserve plus the loaded rounds. For example, 90 reserve and 10
            // loaded saves 100.
            GunData.SetGunAmmo(playercontroller.PrimaryGun.ID, playercontroller.PrimaryGun.AmmoTotal + playercontroller.PrimaryGun.Ammo);
            GunData.SetGunOVERHEATED(playercontroller.PrimaryGun.ID, playercontroller.PrimaryGun.OVERHEATED);
        }

        if (playercontroller.SecondaryGun != null)
        {
            GunData.SetGunAmmo(playercontroller.SecondaryGun.ID, playercontroller.SecondaryGun.AmmoTotal + playercontroller.SecondaryGun.Ammo);
            GunData.SetGunOVERHEATED(playercontroller.SecondaryGun.ID, playercontroller.SecondaryGun.OVERHEATED);
        }

        Global.Armor = (int)playercontroller.ARMOR;

        Global.ZombieKilledToday += EnemyKilled;
        Global.ZombieKilledTotal += EnemyKilled;
        Global.Headshots += Headshots;
        Global.Hits += Hits;
        Global.Shots += Shots;
        Global.CriticalHits += CriticalHits;

        Global.HealthLeft = (int)playercontroller.HP;

        Global.TotalGameCounter++;

        // Store number of missions since last level up
        SwrveUserAttributesManager.MissionsSinceLvlUp++;

        // Add headhot (%)
        SwrveUserAttributesManager.HeadShotPercent = Shots > 0 ? (int)(100.0f * Headshots / Shots) : 0; // Compute the headshot percentage for the ongoing mission
        SwrveUserAttributesManager.SetHeadShotPercentMission(Global.TotalGameCounter, SwrveUserAttributesManager.HeadShotPercent);

        // Add hit (%)
        SwrveUserAttributesManager.ZombieHitPercent = Shots > 0 ? (int)(100.0f * Hits / Shots) : 0; // Compute the hit percentage for the ongoing mission
        SwrveUserAttributesManager.SetHitPercentMission(Global.TotalGameCounter, SwrveUserAttributesManager.ZombieHitPercent);

        // Increment boosters
        int boost_used = 0;
        // Checks the five boost slots. A slot counts when it is neither empty (NOPE) nor LOCK.
        for (int i = 0; i < 5; i++)
        {
            if (BoostData.GetBoostEquiped(i) != BoostEnum.NOPE && BoostData.GetBoostEquiped(i) != BoostEnum.LOCK)
                boost_used++;
        }
        if (boost_used > 0)
            SwrveEventsController.SendEvent("item.boost.used");

        // Increment grenade shots
        if (GrenadeUsed > 0)
            SwrveEventsController.SendEvent("item.grenade.used");

        // Compute and save average life
        SwrveUserAttributesManager.SetGameHp(Global.TotalGameCounter, (int)playercontroller.HP);
        // The average is recomputed after this game's HP has been stored under the new
        // TotalGameCounter.
        SwrveUserAttributesManager.LastMissionsAvgLife();

        // A loss is graded D and zeroes both coin rewards.
        if ((int)playercontroller.HP <= 0)
        {
            SwrveEventsController.SendEvent("gameplay." + MissionData.MissionToRun.ToString() + ".fail");
            SwrveEventsController.SendEvent("gameplay.lose");
            SwrveUserAttributesManager.MissionGrade = "D";
            Global.MissionDDone++;
            gameplayMissionStatus.Lose();
            Global.LastGameStatus = LastGame.LOST;
            Global.LostGameCounterInSesion ++;
            NormalReward *= 0;
            GoldReward *= 0;
            Lose.Play();

        }
        else
        {
            SwrveEventsController.SendEvent("gameplay." + MissionData.MissionToRun.ToString() + ".success");
            SwrveEventsController.SendEvent("gameplay.win");
            Global.MissionDone++;
            // The wait uses scaled time before the win panel opens.
            yield return new WaitForSeconds(1.5f);
            gameplayMissionStatus.Win();

            Global.LastGameStatus = LastGame.WIN;

            // Grades follow the remaining HP: C for (0,50] at ×1.0, B for (50,75] at ×1.25, A for
            // (75,100) at ×1.5, and S for exactly 100 at ×1.75. HP above 100 gets no grade and no
            // multiplier, and only the normal coins are scaled.
            if (0 < playercontroller.HP && playercontroller.HP <= 50)
            {
                SwrveUserAttributesManager.MissionGrade = "C";
                Global.MissionCDone++;
                NormalReward *= 1.0f;
            }
            if (50 < playercontroller.HP && playercontroller.HP <= 75)
            {
                SwrveUserAttributesManager.MissionGrade = "B";
                Global.MissionBDone++;
                NormalReward *= 1.25f;
            }
            if (playercontroller.HP == 100)
            {
                SwrveUserAttributesManager.MissionGrade = "S";
                Global.MissionSDone++;
                NormalReward *= 1.75f;
            }
            if (75 < playercontroller.HP && playercontroller.HP < 100)
            {
                SwrveUserAttributesManager.MissionGrade = "A";
                Global.MissionADone++;
                NormalReward *= 1.5f;
            }
        }



        //DailyReward

        switch (dailyReward)
        {
            case (DailyRewardEnum.Day1):
                {
                    NormalReward *= 2;
                }
                break;
            case (DailyRewardEnum.Day2):
                {
                    Exp *= 2;
                }
                break;
            case (DailyRewardEnum.Day3):
                {
                    NormalReward *= 3;
                }
                break;
            case (DailyRewardEnum.Day4):
                {
                    Exp *= 3;
                }
                break;
            case (DailyRewardEnum.Day5):
                {
                    Exp *= 4;
                    NormalReward *= 4;
                }
                break;
        }

        // Rewards are truncated to whole coins and stored on FacebookUnity as well as credited.
        FacebookUnity.RewardNormal = (int)NormalReward;
        FacebookUnity.RewardGold = (int)GoldReward;

        VirtualCurrencyController.CreditVirtualCurrency(CurrencyEnum.NormalCoins.ToString(), (int)(NormalReward));
        VirtualCurrencyController.CreditVirtualCurrency(CurrencyEnum.GoldCoins.ToString(), (int)(GoldReward));

        guicontroller.gameObject.SetActive(false);
        gameplayMissionStatus.gameObject.SetActive(true);

        SwrveUserAttributesManager.UpdateAtributes();

        // The attributes are updated before the results panel starts its show.
        gameplayMissionStatus.StartShow();
    }

    void LoadMission()
    {

        // A mission number of 0 is replaced by 7 before any lookup uses it.
        if (MissionData.MissionToRun == 0)
        {
            MissionData.MissionToRun = 7;
        }
        Mission = MissionData.MissionToRun;
        Missiontxt = MissionData.MissionToRuntxt;
        gamemode = MissionData.GameModeToRun;
        difficulty = MissionData.GameDifficultyToRun;
        switch (gamemode)
        {
            case (GameModeEnum.KillMode):
                {
                    guicontroller.skull.SetActive(true);
                    guicontroller.time.SetActive(false);

                    // KillMode shows the skull counter and loads its kill target.
                    EnemyToKill = MissionData.GetConditionToPassKillMode(difficulty, Mission);
                }
                break;
            case (GameModeEnum.SurviveMode):
                {
                    guicontroller.skull.SetActive(false);
                    guicontroller.time.SetActive(true);
                    // SurviveMode shows the timer and loads the time to survive.
                    TimeToSurvive = MissionData.GetConditionToPassSurvive(difficulty, Mission);
                }
                break;
            case (GameModeEnum.KillBoss):
                {
                    guicontroller.skull.SetActive(true);
                    guicontroller.time.SetActive(false);


                    int BossToLoad = MissionData.MissionToRun;

                    // The boss spawns at the placeholder's position and rotation; for example,
                    // mission 12 uses Bosses[0] and mission 13 uses Bosses[1].
                    GameObject Boss = (GameObject)Instantiate(Bosses[BossToLoad % 2], BossSpawnPlaceHolder.transform.position, BossSpawnPlaceHolder.transform.rotation);
                    BossToKill = Boss.GetComponent<BossController>();

                }
                break;
            default:
                break;
        }

        // The wave manager gets the mission number after any replacement of 0 above.
        wavemanager.Mission = Mission;
    }

    void SetWeather()
    {
        // Each effect rolls separately on 1 to 100, so a chance of 30 turns fog on when the roll
        // is 30 or less. A chance of 100 or more always turns it on, a chance of 0 or less never
        // does, and a null object is skipped.
        if (Fog != null && MissionData.GetFogChance(Mission) >= UnityEngine.Random.Range(1, 101))
        {
            Fog.SetActive(true);
        }
        else if (Fog != null)
        {
            Fog.SetActive(false);
        }
        if (Rain != null && MissionData.GetRainChance(Mission) >= UnityEngine.Random.Range(1, 101))
        {
            Rain.SetActive(true);
        }
        else if (Rain != null)
        {
            Rain.SetActive(false);
        }

        if (Snow != null && MissionData.GetSnowChance(Mission) >= UnityEngine.Random.Range(1, 101))
        {
            Snow.SetActive(true);
        }
        else if (Snow != null)
        {
            Snow.SetActive(false);
        }

    }

    public void Reload()
    {

        // The reload goes to the gun currently selected. Any other weaponenum value does nothing.
        switch (playercontroller.weaponenum)
        {
            case (WeaponEnum.Primary):
                {
                    playercontroller.PrimaryGun.ForceReload();
                }
                break;
            case (WeaponEnum.Secondary):
                {
                    playercontroller.SecondaryGun.ForceReload();
                }
                break;

        }
    }

    public void BuyAmmo()
    {
        // Buying is ignored while time is stopped, for example while paused or during the revive
        // prompt.
        if (Time.timeScale > 0)
        {
            switch (playercontroller.weaponenum)
            {
                case (WeaponEnum.Primary):
                    {
                        playercontroller.PrimaryGun.BuyAmmo();
                    }
                    break;
                case (WeaponEnum.Secondary):
                    {
                        playercontroller.SecondaryGun.BuyAmmo();
                    }
                    break;
            }
        }
    }

    void LoadMercenary()
    {
        // A value of 0 means no mercenary. Otherwise it is 1-based, so 2 spawns Mercerys[1],
        // parented to the placeholder and given a reference back to this controller.
        if (MercenaryData.MercenaryHired() != 0)
        {
            MercenaryHired = ((GameObject)Instantiate(Mercerys[MercenaryData.MercenaryHired() - 1], MerceneryPlaceHolder.transform.position, MerceneryPlaceHolder.transform.rotation)).GetComponent<MercenaryAIController>();
            MercenaryHired.transform.parent = MerceneryPlaceHolder.transform;
            MercenaryHired.gameController = this;
        }
    }


    public void ReviveOk()
    {
        // The 5-coin debit matches the balance check in Dead.
        VirtualCurrencyController.DebitVirtualCurrency(CurrencyEnum.GoldCoins.ToString(), 5, "Revive", 1);

        playercontroller.FreeGrenade();

        playercontroller.Revive();
        // Restores the time and the checks that Dead froze.
        Time.timeScale = 1;
        isPause = false;
        Revive.SetActive(false);
    }

    public void ReviveCancel()
    {
        // The player's HP is unchanged, so EndGame still records this as a loss.
        Revive.SetActive(false);
        Time.timeScale = 1;
        StopGame();
        this.StartCoroutine(EndGame());
    }

    public void AddShootingDownObjects(GameObject go)
    {
        // Only objects carrying an IShootingDown component are tracked. Each goes into the first
        // empty slot, and when all ten slots are full the object is not stored.
        if (go.GetComponent(typeof(IShootingDown)) is IShootingDown)
        {
            for (int i = 0; i < ShootingDownObjects.Length; i++)
            {
                if (ShootingDownObjects[i] == null)
                {
                    ShootingDownObjects[i] = go;
                    return;
                }
            }
        }
    }

    public void HealMercenary()
    {
        playercontroller.MedkitGO.HealMerc();
    }

    public void SkipIntroOutro()
    {
        // Skipping the intro starts the mission now. In the tutorial it also cancels the delayed
        // wave start and enables the waves at once. Skipping the outro goes straight to the
        // results.
        switch (introOutroEnum)
        {
            case IntroOutroEnum.INTRO:
                StartMission();
                if (MenuController.IsTutorial)
                {
                    CancelInvoke("StartWaveManager");
                    wavemanager.gameObject.SetActive(true);
                }
                break;
            case IntroOutroEnum.OUTRO:
                StartEndGame();
                break;
        }

        // Both pending timers are cancelled so the timed call does not run a second time after the
        // skip.
        CancelInvoke("StartMission");
        CancelInvoke("StartEndGame");

        IIntroOutro io = IntroOutro.GetComponent(typeof(IIntroOutro)) as IIntroOutro;
        io.Skip();
    }

    public int SkipOverheat()
    {
        // The gun's current overheat value is saved first, then the cost at index 0 is read. Only
        // if the normal coin balance covers it is the cost paid, the overheat reset to 0 and the
        // gun refreshed. The cost is returned whether it was paid or not, and it is 0 when neither
        // gun is selected.
        int cost = 0;
        switch (playercontroller.weaponenum)
        {
            case (WeaponEnum.Primary):
                {
                    GunData.SetGunOVERHEATED(playercontroller.PrimaryGun.ID, playercontroller.PrimaryGun.OVERHEATED);
                    cost = GunData.GetGunOVERHEATCost(playercontroller.PrimaryGun.ID, 0);
                    if (VirtualCurrencyController.VirtualCurrencyBalance(CurrencyEnum.NormalCoins.ToString()) >= cost)
                    {
                        VirtualCurrencyController.DebitVirtualCurrency(CurrencyEnum.NormalCoins.ToString(), cost, "OVRHT.InG", 1);
                        GunData.SetGunOVERHEATED(playercontroller.PrimaryGun.ID, 0);
                        playercontroller.PrimaryGun.UpdateOverHeat();
                    }
                }
                break;
            case (WeaponEnum.Secondary):
                {
                    GunData.SetGunOVERHEATED(playercontroller.SecondaryGun.ID, playercontroller.SecondaryGun.OVERHEATED);
                    cost = GunData.GetGunOVERHEATCost(playercontroller.SecondaryGun.ID, 0);
                    if (VirtualCurrencyController.VirtualCurrencyBalance(CurrencyEnum.NormalCoins.ToString()) >= cost)
                    {
                        VirtualCurrencyController.DebitVirtualCurrency(CurrencyEnum.NormalCoins.ToString(), cost, "OVRHT.InG", 1);
                        GunData.SetGunOVERHEATED(playercontroller.SecondaryGun.ID, 0);
                        playercontroller.SecondaryGun.UpdateOverHeat();
                    }
                }
                break;
        } 
  
        return cost;
    }

    public void PlayLowHpSound()
    {
        if (LowHpSound != null && LowHpSound.Length > 0)
        {
            // Random.Range with integers excludes the upper bound, so any index from 0 to Length -
            // 1 can be chosen.
            int n = UnityEngine.Random.Range(0, LowHpSound.Length);

            LowHpSound[n].Play();
        }
    }

    /// <summary>
    /// This stays Nope unless Start picks a daily reward, and EndGame applies no bonus for Nope.
    /// </summary>
    public DailyRewardEnum dailyReward = DailyRewardEnum.Nope;
    public bool CanPause = true;
}
