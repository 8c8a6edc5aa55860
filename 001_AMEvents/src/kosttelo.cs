/*
 * Watches the linked body's hero component: once it reports a shot ready, this hides the body
 * sprite, clears the animator flag and requests a new bomb. stoping sets the flag again and
 * re-shows the body 0.05 seconds later.
 */
using UnityEngine;
using System.Xml.Serialization;


public class kosttelo : MonoBehaviour
{

    public GameObject telo;

    void Start()
    {


    }
    void Update() {
        if (telo.GetComponent<hero>().shotReady == true)
        {

            telo.GetComponent<SpriteRenderer>().enabled = false;
            gameObject.GetComponent<Animator>().SetBool("flag", false);
            telo.GetComponent<hero>().newbomb();
            // Clearing shotReady keeps this block from repeating on the next frame.
            telo.GetComponent<hero>().shotReady = false;

        }
    }
    void stoping()
    {
        gameObject.GetComponent<Animator>().SetBool("flag", true);
        Invoke("kost", 0.05f);

    }
    void kost()
    {
        telo.GetComponent<SpriteRenderer>().enabled = true;
    }

}
