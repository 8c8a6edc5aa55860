using UnityEngine;

public class newoblako : MonoBehaviour {
	public GameObject CloudPrefab;
	Vector3 s;
	GameObject p;
	float win=3;

	void Awake()
	{
	


	}
	void Start () {
	

		s = transform.position;
		p=Instantiate(CloudPrefab) as GameObject;
		p.transform.position = new Vector3 (s.x,s.y-Random.Range(0.1f,0.5f),0);




	}
	
	// Update is called once per frame
	void Update () {
		if (Camera.main.GetComponent<Game> ().oblakoflag) {


			if (win >= 0) {
					win -= Time.deltaTime;
			}


			if (win<=0)
			{
					p = Instantiate (CloudPrefab) as GameObject;
					p.transform.position = new Vector3 (s.x, s.y - Random.Range (2f, 4f), 0);
					win = Random.Range (3f,6f);
			}


		}
	}

}
