using UnityEngine;

/// <summary>
/// Item purchase HUD of a mission; GameController only holds it.
/// </summary>
public class BuyItemHUDController : MonoBehaviour
{
}
