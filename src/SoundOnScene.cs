/*
 * Serializable pairing of an audio clip with the scene it belongs to.
 */
using UnityEngine;

[System.Serializable]
public class SoundOnScene
{
    public AudioClip Audio;
    public ScenesEnum scene;
}
