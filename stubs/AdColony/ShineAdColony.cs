// Stands in for the AdColony promo button's shine effect (ShineAdColony): art only, so starting
// it just records that it runs.
using UnityEngine;

public class ShineAdColony : MonoBehaviour
{
	public new bool started;

	public void StartShining()
	{
		started = true;
	}
}
