/*
 * Fills a mercenary info panel by setting the name and description text and sizing five stat bars.
 * The values come either from a Mercenary object, with text looked up through MercenaryData, or
 * from explicit arguments. Each bar is scaled on x by its stat divided by statslimit and moved
 * along x by the same ratio.
 */
using UnityEngine;

public class MecenaryDesc : MonoBehaviour
{
	public TextMesh Name;
	public TextMesh Desc;
	public GameObject Proficiency;
	public GameObject Headshots;
	public GameObject Survive;
	public GameObject Damage;
	public GameObject Frate;
	/// <summary>
	/// Stat value that gives a full bar: x scale 0.6 at x position 0.
	/// </summary>
	private float statslimit = 20f;
	public void SetStats(Mercenary mercenary)
	{
		this.Name.text = MercenaryData.GetMercenaryName(mercenary.ID);
		this.Desc.text = "Description: " + MercenaryData.GetMercenaryDesc(mercenary.ID);
		// Example: proficiency 10 gives a ratio of 0.5, so x scale 0.3 at x position -80 + 40 =
		// -40. A stat of 0 gives scale 0 at -80. Values above 20 are not clamped, so the bar grows
		// past full size.
		this.Proficiency.transform.localScale = new Vector3(0.6f * mercenary.proficiency / this.statslimit, 1f, 1f);
		this.Proficiency.transform.localPosition = new Vector3(-80f + 80 * mercenary.proficiency / this.statslimit, 0f, -1f);
		this.Headshots.transform.localScale = new Vector3(0.6f * mercenary.headshots / this.statslimit, 1f, 1f);
		this.Headshots.transform.localPosition = new Vector3(-80f + 80 * mercenary.headshots / this.statslimit, 0f, -1f);
		this.Survive.transform.localScale = new Vector3(0.6f * mercenary.survive / this.statslimit, 1f, 1f);
		this.Survive.transform.localPosition = new Vector3(-80f + 80 * mercenary.survive / this.statslimit, 0f, -1f);
		this.Damage.transform.localScale = new Vector3(0.6f * mercenary.damage / this.statslimit, 1f, 1f);
		this.Damage.transform.localPosition = new Vector3(-80f + 80 * mercenary.damage / this.statslimit, 0f, -1f);
		this.Frate.transform.localScale = new Vector3(0.6f * mercenary.frate / this.statslimit, 1f, 1f);
		this.Frate.transform.localPosition = new Vector3(-80f + 80 * mercenary.frate / this.statslimit, 0f, -1f);
	}
	/// <summary>
	/// Same layout as the other overload, for callers that pass values directly instead of a
	/// Mercenary.
	/// </summary>
	public void SetStats(string name, string desc, float proficiency, float headshots, float survive, float damage, float frate)
	{
		this.Name.text = name;
		this.Desc.text = "Description: " + desc;
		this.Proficiency.transform.localScale = new Vector3(0.6f * proficiency / this.statslimit, 1f, 1f);
		this.Proficiency.transform.localPosition = new Vector3(-80f + 80f * proficiency / this.statslimit, 0f, -1f);
		this.Headshots.transform.localScale = new Vector3(0.6f * headshots / this.statslimit, 1f, 1f);
		this.Headshots.transform.localPosition = new Vector3(-80f + 80f * headshots / this.statslimit, 0f, -1f);
		this.Survive.transform.localScale = new Vector3(0.6f * survive / this.statslimit, 1f, 1f);
		this.Survive.transform.localPosition = new Vector3(-80f + 80f * survive / this.statslimit, 0f, -1f);
		this.Damage.transform.localScale = new Vector3(0.6f * damage / this.statslimit, 1f, 1f);
		this.Damage.transform.localPosition = new Vector3(-80f + 80f * damage / this.statslimit, 0f, -1f);
		this.Frate.transform.localScale = new Vector3(0.6f * frate / this.statslimit, 1f, 1f);
		this.Frate.transform.localPosition = new Vector3(-80f + 80f * frate / this.statslimit, 0f, -1f);
	}
}
