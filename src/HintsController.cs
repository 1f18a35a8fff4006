using UnityEngine;

/// <summary>
/// Hints panel of the mission HUD; GameController only holds it.
/// </summary>
public class HintsController : MonoBehaviour
{
}
