/*
 * Display parts of one wheel strip entry; ID is its table row index.
 */
using UnityEngine;

public class RewardItem : MonoBehaviour {

    public int ID;
    public float Chance;
    public SpriteRenderer texture;
    public TextMesh Amount;
    public GameObject Infini;
    public GameObject Separator;
}
