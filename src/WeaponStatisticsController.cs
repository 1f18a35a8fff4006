/*
 * Draws a weapon's stats as rows of small bar objects. SetStats(int ID) turns each stat's
 * cumulative per-level values from GunData into per-level gains. The private overload then spawns
 * one bar per point, coloured by the level it was gained at, in a new container under each row's
 * anchor. It calls CleanStats first, so calling SetStats again redraws the rows instead of
 * stacking bars. Overheat is drawn as a single count of bars.
 */
using UnityEngine;

public class WeaponStatisticsController : MonoBehaviour {

	public GameObject SkillBarPrefab;
	public GameObject OverheatBarPrefab;

	public GameObject Damage;
	public GameObject Accuracy;
	public GameObject Frate;
	public GameObject Reload;
	public GameObject Fatal;
	public GameObject Overheat;
	
	private GameObject DamageTemp;
	private GameObject AccuracyTemp;
	private GameObject FrateTemp;
	private GameObject ReloadTemp;
	private GameObject FatalTemp;
	private GameObject OverHeatTemp;
	
	/// <summary>
	/// Indexed by upgrade level: any level i that adds bars needs Upgrade.Length greater than i.
	/// </summary>
	public Color[] Upgrade;
	private GameObject[] Temp;

	void Start ()
	{
	}

	public void SetStats(int ID) 
	{
		// There is one slot per level from 0 up to the gun's current upgrade level. Slot 0 holds
		// the base value and each later slot holds the gain over the level before. For example,
		// damage 5, 7 and 10 at levels 0 to 2 gives {5, 2, 3}. A level whose value drops gives a
		// negative entry, for which no bars are drawn.
		int[] tmpdmg = new int[GunData.GetGunUpgradeLv(ID)+ 1];
		for (int i = 0; i < tmpdmg.Length; i++) {
			if (i > 0) {
				tmpdmg[i] = GunData.GetGunDMG(ID, i);
				tmpdmg[i] -= GunData.GetGunDMG(ID, i-1);
			}
			else
				tmpdmg[i] = GunData.GetGunDMG(ID, i - 0);
		}
		
		int[] tmpacc = new int[GunData.GetGunUpgradeLv(ID)+ 1];
		for (int i = 0; i < tmpacc.Length; i++) {
			if (i > 0) {
				tmpacc[i] = GunData.GetGunACC(ID, i);
				tmpacc[i] -= GunData.GetGunACC(ID, i-1);
			}
			else
				tmpacc[i] = GunData.GetGunACC(ID, i - 0);
		}
		int[] tmpFrate = new int[GunData.GetGunUpgradeLv(ID)+ 1];
		for (int i = 0; i < tmpFrate.Length; i++) {
			if (i > 0) {
				tmpFrate[i] = GunData.GetGunFRATE(ID, i);
				tmpFrate[i] -= GunData.GetGunFRATE(ID, i-1);
			}
			else
				tmpFrate[i] = GunData.GetGunFRATE(ID, i - 0);
		}
		int[] tmpReload = new int[GunData.GetGunUpgradeLv(ID)+ 1];
		for (int i = 0; i < tmpReload.Length; i++) {
			if (i > 0) {
				tmpReload[i] = GunData.GetGunRELOAD(ID, i);
				tmpReload[i] -= GunData.GetGunRELOAD(ID, i-1);
			}
			else
				tmpReload[i] = GunData.GetGunRELOAD(ID, i - 0);
		}
		// Level-0 overheat split into 30 parts is the unit. For example, OVERHEAT 60 and
		// OVERHEATED 20 give 20 / 2 = 10 bars; the cast drops any fraction.
		int tmpOverHeat =
			(int)(GunData.GetGunOVERHEATED(ID) / (GunData.GetGunOVERHEAT(ID, 0) / 30f));
		int[] tmpFatal = new int[GunData.GetGunUpgradeLv(ID)+ 1];
		for (int i = 0; i < tmpFatal.Length; i++) {
			if (i > 0) {
				tmpFatal[i] = GunData.GetGunFATAL(ID,i);
				tmpFatal[i] -= GunData.GetGunFATAL(ID, i-1);
			}
			else
				tmpFatal[i] = GunData.GetGunFATAL(ID, i - 0);
		}
		SetStats(
			tmpdmg, 
			tmpacc, 
			tmpFrate, 
			tmpReload, 
			tmpFatal, 
			tmpOverHeat
			);
	}

	//Define Unlock Levels and Meters for each stat
	private void SetStats(int[] damage, int[] accuracy, int[] frate, int[] reload, int[] fatal, int overheat)
	{
		//Destroy Previously Created Skills
		CleanStats();

 		//Increment position of spawned bars
		Vector3 spawnpos = new Vector3(0f, 0f, 0f);
		
		//Create new skills
		DamageTemp = new GameObject();
		// Each row gets a new empty container at zero offset under its anchor. The bars become its
		// children, so CleanStats removes a whole row by destroying that one object.
		DamageTemp.transform.parent = Damage.transform;
		DamageTemp.transform.localPosition = new Vector3(0f,0f,0f);
		// One spawnpos is shared across all levels, so the bars run on left to right 10 units
		// apart. With {5, 2, 3}, the bars sit at x = 0 to 90 and change colour at the 6th and 8th
		// bar.
		for(int i = 0; i < damage.Length; i++)
		{
			for(int x = 0; x < damage[i]; x++)
			{
				// The bar is spawned at the anchor's world position with this object's rotation;
				// setting its local position below then puts it in its place in the row.
				GameObject skill = (GameObject)Instantiate(SkillBarPrefab, Damage.transform.position, this.gameObject.transform.rotation);	
				skill.transform.parent = DamageTemp.transform;
				skill.renderer.material.color = Upgrade[i];
				skill.transform.localPosition = spawnpos;
				spawnpos.x+=10f;
			}
		}
		// The position is reset so each row starts at its own anchor.
		spawnpos = new Vector3(0f, 0f, 0f);
		AccuracyTemp = new GameObject();
		AccuracyTemp.transform.parent = Accuracy.transform;
		AccuracyTemp.transform.localPosition = new Vector3(0f,0f,0f);
		for(int i = 0; i < accuracy.Length; i++)
		{
			for(int x = 0; x < accuracy[i]; x++)
			{
				GameObject skill = (GameObject)Instantiate(SkillBarPrefab, Accuracy.transform.position, this.gameObject.transform.rotation);	
				skill.transform.parent = AccuracyTemp.transform;
				skill.renderer.material.color = Upgrade[i];
				skill.transform.localPosition = spawnpos;
				spawnpos.x+=10f;
			}
		}
		spawnpos = new Vector3(0f, 0f, 0f);
		FrateTemp = new GameObject();
		FrateTemp.transform.parent = Frate.transform;
		FrateTemp.transform.localPosition = new Vector3(0f,0f,0f);
		for(int i = 0; i < frate.Length; i++)
		{
			for(int x = 0; x < frate[i]; x++)
			{
				GameObject skill = (GameObject)Instantiate(SkillBarPrefab, Frate.transform.position, this.gameObject.transform.rotation);	
				skill.transform.parent = FrateTemp.transform;
				skill.renderer.material.color = Upgrade[i];
				skill.transform.localPosition = spawnpos;
				spawnpos.x+=10f;
			}
		}
        spawnpos = new Vector3(0f, 0f, 0f);
		ReloadTemp = new GameObject();
		ReloadTemp.transform.parent = Reload.transform;
		ReloadTemp.transform.localPosition = new Vector3(0f,0f,0f);
		for(int i = 0; i < reload.Length; i++)
		{
			for(int x = 0; x < reload[i]; x++)
			{
				GameObject skill = (GameObject)Instantiate(SkillBarPrefab, Reload.transform.position, this.gameObject.transform.rotation);	
				skill.transform.parent = ReloadTemp.transform;
				skill.renderer.material.color = Upgrade[i];
				skill.transform.localPosition = spawnpos;
				spawnpos.x+=10f;
			}
		}
		spawnpos = new Vector3(0f, 0f, 0f);
		FatalTemp = new GameObject();
		FatalTemp.transform.parent = Fatal.transform;
		FatalTemp.transform.localPosition = new Vector3(0f,0f,0f);
		for(int i = 0; i < fatal.Length; i++)
		{
			for(int x = 0; x < fatal[i]; x++)
			{
				GameObject skill = (GameObject)Instantiate(SkillBarPrefab, Fatal.transform.position, this.gameObject.transform.rotation);	
				skill.transform.parent = FatalTemp.transform;
				skill.renderer.material.color = Upgrade[i];
				skill.transform.localPosition = spawnpos;
				spawnpos.x+=10f;
			}
		}
		spawnpos = new Vector3(0f, 0f, 0f);
		OverHeatTemp = new GameObject();
		OverHeatTemp.transform.parent = Overheat.transform;
		OverHeatTemp.transform.localPosition = new Vector3(0f,0f,0f);
		// Overheat bars use their own prefab, keep that prefab's colour and are spaced 8 units
		// apart.
		for(int i = 0; i < overheat; i++)
		{
			GameObject skill = (GameObject)Instantiate(OverheatBarPrefab, Overheat.transform.position, this.gameObject.transform.rotation);	
			skill.transform.parent = OverHeatTemp.transform;
			skill.transform.localPosition = spawnpos;
			spawnpos.x+=8f;
		}
	}
	
	//Destroy Previously created Skill Bars
	private void CleanStats()
	{
		// Destroying each container also removes every bar under it.
		Destroy(DamageTemp);
		Destroy(AccuracyTemp);
		Destroy(FrateTemp);
		Destroy(ReloadTemp);
		Destroy(FatalTemp);
		Destroy(OverHeatTemp);
	}

}
