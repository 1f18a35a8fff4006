using UnityEngine;

/// <summary>
/// The mission camera; GameController only holds it.
/// </summary>
public class CameraController : MonoBehaviour
{
}
