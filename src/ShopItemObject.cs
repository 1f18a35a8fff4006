/*
 * Inspector data for one shop row, read by ShopItemController.Init.
 */
using UnityEngine;

[System.Serializable]
public class ShopItemObject
{
	public Sprite FirstSprite;
	public Sprite SecondSprite;
	public int FirstAmount;
	public int SecondAmount;
	public int Cost;
	public bool BgColored;
    
}
