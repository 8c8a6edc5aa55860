using UnityEngine;
using System.Xml.Serialization;

public class polkost : MonoBehaviour
{

    // Use it for initialization
    void Start() {
    }

    void Update() {

    }
    void OnCollisionEnter2D(Collision2D qwe) {
        if (qwe.gameObject.tag == "del")
        {
            Destroy(gameObject);
        }
    }
}
