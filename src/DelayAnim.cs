/*
 * Starts this object's animation `delay` seconds after Start runs.
 */
using UnityEngine;

public class DelayAnim : MonoBehaviour {

	public float delay;
	
	// Use this for initialization
	void Start () {
        // Invoke finds DelayedPlay by its name string.
        Invoke("DelayedPlay", delay);
    }
	
	void DelayedPlay() {
        animation.Play();
    }
}
