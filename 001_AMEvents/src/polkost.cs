/*
 * Destroys this object when it collides with anything tagged "del".
 */
using UnityEngine;
using System.Xml.Serialization;

public class polkost : MonoBehaviour
{

    // Use it for initialization
    void Start() {
    }

    void Update() {

    }
    void OnCollisionEnter2D(Collision2D collision) {
        if (collision.gameObject.tag == "del")
        {
            Destroy(gameObject);
        }
    }
}
