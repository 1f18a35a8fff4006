/*
 * Each frame, sets a list of objects to a fixed world z: -900 when no GameController instance
 * exists, otherwise -40, with x and y unchanged. Their local positions are restored when the
 * component is disabled.
 */
using UnityEngine;

public class TutorialButtonController : MonoBehaviour 
{
    public GameObject[] objects;
    Vector3[] vectors;
    Vector3[] vectorslocal;

    void Start()
    {
    }

    /// <summary>
    /// Local positions are captured before z is changed so that OnDisable can put each object back.
    /// The arrays are rebuilt on every enable, so objects must keep the same length while the
    /// component is enabled.
    /// </summary>
    void OnEnable()
    {
        vectors = new Vector3[objects.Length];
        vectorslocal = new Vector3[objects.Length];

        for (int i = 0; i < objects.Length; i++)
        {
            vectorslocal[i] = objects[i].transform.localPosition;
            vectors[i] = objects[i].transform.position;

            if (GameController.instance == null)
            {
                objects[i].transform.position = new Vector3(objects[i].transform.position.x, objects[i].transform.position.y, -900);
            }
            else
            {
                objects[i].transform.position = new Vector3(objects[i].transform.position.x, objects[i].transform.position.y, -40);
            }
        }
    }

    void OnDisable()
    {
        for (int i = 0; i < objects.Length; i++)
        {
            objects[i].transform.localPosition = vectorslocal[i];
        }
    }

    void Update()
    {
        for (int i = 0; i < objects.Length; i++)
        {
            if (GameController.instance == null)
            {
                objects[i].transform.position = new Vector3(objects[i].transform.position.x, objects[i].transform.position.y, -900);
            }
            else
            {
                objects[i].transform.position = new Vector3(objects[i].transform.position.x, objects[i].transform.position.y, -40);
            }
        }
    }

}
