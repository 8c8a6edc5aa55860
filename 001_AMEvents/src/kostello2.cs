/*
 * When the body's herotuttorial reports shotReady, hides the body sprite, clears the animator flag
 * and calls newbomb; stoping sets the flag and shows the body again 0.05 s later.
 */
using UnityEngine;
using System.Xml.Serialization;
using System;

[System.Serializable]
public class ArrayIndexes
{
    public int[] indexes;
}
public class kostello2 : MonoBehaviour
{

    public GameObject telo;
    void Start()
    {
      

    }
    void Update()
    {
        if (telo.GetComponent<herotuttorial>().shotReady == true)
        {

            telo.GetComponent<SpriteRenderer>().enabled = false;
            gameObject.GetComponent<Animator>().SetBool("flag", false);
            telo.GetComponent<herotuttorial>().newbomb();
            // Reset so newbomb runs once per ready shot.
            telo.GetComponent<herotuttorial>().shotReady = false;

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
