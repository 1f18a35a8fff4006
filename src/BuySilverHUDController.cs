using UnityEngine;

/// <summary>
/// Silver purchase HUD shown with the in-game shop; GameController shows and hides its object.
/// </summary>
public class BuySilverHUDController : MonoBehaviour
{
}
