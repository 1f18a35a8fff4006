/*
 * Shows a pre-mission card while the mission scene loads behind it. Start reads the mission and
 * enemy id and chooses the title. It tints and shows the matching enemy model with its
 * description, or shows a boss model for boss missions, then pauses the game. Load loads the
 * tutorial or mission scene asynchronously. Two seconds after loading it swaps the animated
 * "Loading" text for a button and sets a back action. Tapping the button or pressing back unpauses
 * the game and destroys the card, which has been kept alive across the scene load.
 */
using UnityEngine;
using System.Collections;

public class LoadingGame : MonoBehaviour {

    public int Mission;
    public int EnemyID;
    public TextMesh Loading;
    public GameObject Button;
    public TextMesh ZombieDesc;
    public TextMesh ZombieDesc2;
    /// <summary>
    /// Indexed by enemy group (EnemyID - 1) / 5, so each model covers five consecutive enemy ids.
    /// </summary>
    public GameObject[] Zombies;
    public GameObject[] Bosses;
    public Renderer[] ZombiesRenderer;
    public TextMesh Title;
    private float adLoadTimeout = 9f;

    /// <summary>
    /// 45 entries in nine groups of five, indexed by EnemyID - 1: a base enemy followed by light,
    /// heavy, pain and ultimate kins.
    /// </summary>
    private string[] zombiedesc = new string[] { "Zombie Demon at first stage of demon transmutation.\nIt's body isn't fully developed, but it's still deadly.",
           "Special kin of Zombie Demon that has lighter body,\nbut it's more fragile.",
                                                "Special kin of Zombie Demon that has heavier body,\nbut it is more resistant.",
                                                "This kin builds its power from pain.\nThe more it's hurt the more damage it inflicts.",
                                                "Ultimate kin of Zombie Demon.\nFast, ferocius and has big hunger for blood.",
                                                "Footman of Hell's Army.\nThey're the heart of every Zombie Demon army batallion.",
                                                "Special kin of Zombie Demon that has lighter body,\nbut it's more fragile.",
                                                "Special kin of Zombie Demon that has heavier body,\nbut it is more resistant.",
                                                "This kin builds its power from pain.\nThe more it's hurt the more damage it inflicts.",
                                                "Ultimate kin of Zombie Demon.\nFast, ferocius and has big hunger for blood.",
                                                "Fully developed Zombie Demon.\nPrime member of lesser Demons, specialized in killing.",
                                                "Special kin of Zombie Demon that has lighter body,\nbut it's more fragile.",
                                                "Special kin of Zombie Demon that has heavier body,\nbut it is more resistant.",
                                                "This kin builds its power from pain.\nThe more it's hurt the more damage it inflicts.",
                                                "Ultimate kin of Zombie Demon.\nFast, ferocius and has big hunger for blood.",
                                                "Demon birds that came from Hell.\nDemon Generals use them for spying their enemies.",
                                                "Special kin of Vulture that has lighter body,\nbut it's more fragile.",
                                                "Special kin of Vulture that has heavier body,\nbut it is more resistant.",
                                                "This kin builds its power from pain.\nThe more it's hurt the more damage it inflicts.",
                                                "Ultimate kin of Vulture.\nFast, ferocius and has big hunger for blood.",
                                                "Demons that are above Hellspawns in ranks.\nMasters of strategy and tactics.",
                                                "Special kin of Zombie Demon that has lighter body,\nbut it's more fragile.",
                                                "Special kin of Zombie Demon that has heavier body,\nbut it is more resistant.",
                                                "This kin builds its power from pain.\nThe more it's hurt the more damage it inflicts.",
                                                "Ultimate kin of Zombie Demon.\nFast, ferocius and has big hunger for blood.",
                                                "Every General rule an army of Newborns before\nthey're fully developed into Hellspawns.",
                                                 "Special kin of Zombie Demon that has lighter body,\nbut it's more fragile.",
                                                "Special kin of Zombie Demon that has heavier body,\nbut it is more resistant.",
                                                "This kin builds its power from pain.\nThe more it's hurt the more damage it inflicts.",
                                                "Ultimate kin of Zombie Demon.\nFast, ferocius and has big hunger for blood.",
                                                "Flesh bombs made by infusing\ndead bodies and explosives.",
                                                 "Special kin of Zombie Demon that has lighter body,\nbut it's more fragile.",
                                                "Special kin of Zombie Demon that has heavier body,\nbut it is more resistant.",
                                                "This kin builds its power from pain.\nThe more it's hurt the more damage it inflicts.",
                                                "Ultimate kin of Zombie Demon.\nFast, ferocius and has big hunger for blood.",
                                                "They're using their heads to send General orders\ninto other Demons minds.",
                                                 "Special kin of Zombie Demon that has lighter body,\nbut it's more fragile.",
                                                "Special kin of Zombie Demon that has heavier body,\nbut it is more resistant.",
                                                "This kin builds its power from pain.\nThe more it's hurt the more damage it inflicts.",
                                                "Ultimate kin of Zombie Demon.\nFast, ferocius and has big hunger for blood.",
                                                "It's the weakest Higher Demon,\nbut still a formidable enemy.",
                                                 "Special kin of Zombie Demon that has lighter body,\nbut it's more fragile.",
                                                "Special kin of Zombie Demon that has heavier body,\nbut it is more resistant.",
                                                "This kin builds its power from pain.\nThe more it's hurt the more damage it inflicts.",
                                                "Ultimate kin of Zombie Demon.\nFast, ferocius and has big hunger for blood."};


    private void Awake()
    {
        // Keeps the card on screen while LoadLevelAsync replaces the current scene underneath it.
        DontDestroyOnLoad(this.gameObject);
        this.StartCoroutine("TextLoading");
    }
    
	// Use this for initialization
	void Start () {
        Mission = MissionData.MissionToRun;
        EnemyID = MissionData.GetZombieIDinLoader(Mission);
        if (MissionData.GameModeToRun != GameModeEnum.KillBoss)
        {
            Title.text = "NEW ZOMBIE DEMON";
        }
        else
        {
            Title.text = "BOSS FIGHT";
        }
        // For EnemyID 17, (17-1) % 5 = 1 gives the green tint on model (17-1) / 5 = 3, and the
        // description is entry 16, the light Vulture. EnemyID 0 gives -1 here, which matches no
        // case, so nothing is tinted.
        switch ((EnemyID-1) %5)
        {
            // The first kin of each group keeps its material's own color.
            case 0:
                break;
            case 1:
                ZombiesRenderer[(((EnemyID - 1) / 5))].material.color = new Color(0.15f, 1, 0);
                break;
            case 2:
                ZombiesRenderer[(((EnemyID - 1) / 5))].material.color = new Color(1, 1, 0);
                break;
            case 3:
                ZombiesRenderer[(((EnemyID - 1) / 5))].material.color = new Color(1, 0, 1);
                break;
            case 4:
                ZombiesRenderer[(((EnemyID - 1) / 5))].material.color = new Color(1, 0, 0);
                break;
        }
        if (MissionData.GameModeToRun != GameModeEnum.KillBoss)
        {
            // An id of 0 shows no model and leaves the description untouched.
            if (EnemyID != 0)
            {
                Zombies[(((EnemyID - 1) / 5))].SetActive(true);
            }
            // Ids above 45 still activate a model but get no description text.
            if (EnemyID != 0 && EnemyID <= zombiedesc.Length)
            {
                ZombieDesc.text = zombiedesc[EnemyID - 1];
            }
        }
        else
        {
            // Boss model alternates with mission parity: even missions use Bosses[0], odd ones
            // Bosses[1].
            Bosses[MissionData.MissionToRun % 2].SetActive(true);
            ZombieDesc2.text = "BOSS IS VULNERABLE WHEN IT TURNS RED";
        }
        // Gameplay stays paused until the player dismisses the card through the button or the back
        // action.
        GameController.isPause = true;
        Button.SetActive(false);
        Loading.gameObject.SetActive(true);
        Application.backgroundLoadingPriority = ThreadPriority.Low;
        StartCoroutine("Load");
    }

    IEnumerator Load()
    {
        Application.backgroundLoadingPriority = ThreadPriority.Low;
        AsyncOperation asyncOp;

        // The tutorial always loads its fixed scene; every other run asks MissionData for the
        // scene name.
        if (MenuController.IsTutorial)
        {
            asyncOp = Application.LoadLevelAsync("Level_02_bis");
        }
        else
        {
            asyncOp = Application.LoadLevelAsync(MissionData.GetMissionScene());
        }
        while (!asyncOp.isDone)
        {
            yield return null;
        }

        // The button appears only two seconds after the scene finishes loading.
        yield return new WaitForSeconds(2f);

        if (MenuController.IsTutorial)
        {
            SwrveEventsController.SendEvent("tutorial.game.show_tap_to_continue", TutorialController.GetAtributes());
        }

        Loading.gameObject.SetActive(false);
        Button.SetActive(true);

        // Back clears itself, unpauses and destroys the card. The Unity null check skips
        // destruction if the card is already gone.
        Global.BackAction = () =>
        {
            if (MenuController.IsTutorial)
            {
                SwrveEventsController.SendEvent("tutorial.game.tap_tap_to_continue", TutorialController.GetAtributes());
            }

            Global.BackAction = null;

            GameController.isPause = false;

            if (this.gameObject != null)
            {
                Destroy(this.gameObject);
            }
        };
    }

    IEnumerator TextLoading()
    {
        Loading.text = "Loading";
        yield return new WaitForSeconds(0.5f);
        Loading.text += ".";
        yield return new WaitForSeconds(0.5f);
        Loading.text += ".";
        yield return new WaitForSeconds(0.5f);
        Loading.text += ".";
        yield return new WaitForSeconds(0.5f);
        this.StartCoroutine("TextLoading");
    }

    /// <summary>
    /// Button handler: it clears the back action every time, but unpauses and destroys the card
    /// only once loading has finished and the button is active.
    /// </summary>
    public void CloseLoader()
    {
        if (MenuController.IsTutorial)
        {
            SwrveEventsController.SendEvent("tutorial.game.tap_tap_to_continue", TutorialController.GetAtributes());
        }
        
        Global.BackAction = null;

        if (Button.activeSelf == true)
        {
            GameController.isPause = false;
            Destroy(this.gameObject);
        }
    }
}
