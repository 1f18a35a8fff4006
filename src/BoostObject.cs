/*
 * Inspector data for one boost row: name, sprite, level lock, cost and unlimited flag.
 */
using System;
using UnityEngine;

[Serializable]
public class BoostObject
{
    public string Name;
    public BoostEnum boost;
    public Sprite BoostTexture;
    public int LvLock;
    public bool UnlimitedUse;
    public int Cost;
}
