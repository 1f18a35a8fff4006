/*
 * Downloads twelve content resources through ContentManager, then initializes the game data
 * classes once every one has reported back. Start registers the singleton and keeps the object
 * across scene loads. It also hooks two events: SwrveABTestController.ResourcesUpdated starts a
 * forced reload, and each ContentManager.ContentUpdated lowers a pending counter. LoadContents and
 * ForcedLoadContents both set that counter to the number of ids and request each id one frame
 * apart. They then wait until the counter reaches zero, wait one more second, and run the data
 * initializers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class ABTestManager : MonoBehaviour {
	
	public static ABTestManager instance;        

	#region content

	private const string Tag = "[ABTestManager] ";

	public static string[] contentsIds = new string[] {
		"ACHIEVEMENTS", 
		"GUNS", 
		"BOSS_AI", 
		"BOSS_MOVES", 
		"ENEMIES", 
		"ENEMIES_AI",
		"ENEMIES_BOSS",
		"MERCENARIES",
		"MISSIONS",
		"MISSIONS_BOSS",
		"SLOTS",
		"IAPS"

	};
    /// <summary>
    /// Pending download count, set by the loaders and lowered by the ContentUpdated handler.
    /// </summary>
    int contentToLoad;//for controlling content load

    void Start () 
	{
		instance = this;

		SwrveABTestController.ResourcesUpdated += UpdateContentNow;
        DontDestroyOnLoad(gameObject);

        ContentManager.ContentUpdated += (string msg) =>
        {
            contentToLoad--;
        };
    }

	static public void UpdateContentNow()
	{
		if (instance != null)
		{
			instance.UpdateContentInRun();
		}
	}
   
	/// <summary>
	/// Starts every download without touching the counter and without initializing data afterwards.
	/// </summary>
	public void UpdateContent () 
	{
		for (int i = 0; i < contentsIds.Length; i++)
		{
			ContentManager.instance.DownloadContent(contentsIds[i]);
		}		
	}

	public IEnumerator LoadContents () 
	{
        yield return null;

        // Set before any request because DownloadContent can raise ContentUpdated synchronously
        // when it skips a resource, and counting from afterwards would miss those ids.
        contentToLoad = contentsIds.Length;
        
		for (int i = 0; i < contentsIds.Length; i++)
		{		
			ContentManager.instance.DownloadContent(contentsIds[i]);			
            yield return null;            
		}

        // There is no timeout here. The loop relies on ContentManager raising ContentUpdated for
        // each id after a save, a failure or a skipped download.
        while(contentToLoad > 0)
        {
            yield return null;
        }

        yield return new WaitForSeconds(1f);


        // Initialize Game Data

        AchievementData.Initialize();
		GunData.Initialize();
		BossMissionAIData.Initialize();
		BossMovesData.Initialize();        
		EnemysData.Initialize ();
		AIData.Initialize ();		
		BossData.Initialize();
		MercenaryData.Initialize();
		MissionData.Initialize();
		BossMissionsData.Initialize();
		SlotsData.Initialize();
		PurchaseData.Initialize();
		SpecialPurchaseData.Initialize();
		
	}
	
	public void UpdateContentInRun()
	{
		StartCoroutine(ForcedLoadContents());
	}
	
	public IEnumerator ForcedLoadContents () 
	{
        yield return null;
        contentToLoad = contentsIds.Length;        
		for (int i = 0; i < contentsIds.Length; i++)
		{		
			ContentManager.instance.DownloadContent(contentsIds[i]);
            yield return null;            
		}

        while (contentToLoad > 0)
        {
            yield return null;
        }        
        
        yield return new WaitForSeconds(1f);

		// Only the AI, enemy, boss and mission data are reinitialized on a forced reload;
		// achievements, guns, mercenaries, slots and purchases are not.
		BossMissionAIData.ForcedInitialize();
		BossMovesData.ForcedInitialize();        
		EnemysData.ForcedInitialize ();
		AIData.ForcedInitialize ();		
		BossData.ForcedInitialize();
		MissionData.ForcedInitialize();
		BossMissionsData.ForcedInitialize();
	}

	#endregion    

}
