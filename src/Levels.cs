using System;
using UnityEngine;

/// <summary>
/// A level's reward, edited in MenuController.levels: silver, gold, 3 of boostEnum (NONE for no
/// boost) and the pictures the level-up popup shows.
/// </summary>
[Serializable]
public class Levels
{
	public int Silver;
	public int Gold;
	public BoostEnum boostEnum = BoostEnum.NONE;
	public Sprite BoostSprite;
	public Sprite FirstSprite;
	public Sprite SecondSprite;
}
