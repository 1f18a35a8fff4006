using System;
using UnityEngine;

/// <summary>
/// A gun's picture, edited in inspector arrays. ID is the GUNS table's 1-based gun ID.
/// </summary>
[Serializable]
public class Gun
{
	public int ID;
	public Sprite GunTexture;
}
