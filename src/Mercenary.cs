/*
 * Serializable record of one mercenary; MercenaryController.InitMercenary fills its ID, upgrade
 * level and five stat fields.
 */
using System;

[Serializable]
public class Mercenary
{
	public string Name;

	public string Desc;

	public int ID;

	public int Upgrade;

	public int proficiency;

	public int headshots;

	public int survive;

	public int damage;

	public int frate;

	public int skill;

	public MercenaryEnumSkill mercenaryenumskill;
}
