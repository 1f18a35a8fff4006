using UnityEngine;

/// <summary>
/// The auto-aim view finder; GameController only holds it.
/// </summary>
public class AutoAimViewFinder : MonoBehaviour
{
}
