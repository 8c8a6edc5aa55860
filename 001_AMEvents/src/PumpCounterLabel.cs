/*
 * Each frame, writes the main camera's Game pump count into this TextMesh.
 */
using UnityEngine;

public class PumpCounterLabel : MonoBehaviour
{


    void Start()
    {

    }

    void Update()
    {
        gameObject.GetComponent<TextMesh>().text = "" + Camera.main.GetComponent<Game>().contpump;
    }
}
