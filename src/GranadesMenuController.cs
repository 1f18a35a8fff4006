using UnityEngine;

public class GranadesMenuController : MonoBehaviour {

	// Use this for initialization
	void Start () { }
	
	// Update is called once per frame
	void Update () { }

    public void NormalGranadeWatchMovie() { }
    public void RetreatGranadeWatchMovie() { }

    public void NormalGranadeBuy() { }

    public void RetreatGranadeBuy() { }
}
