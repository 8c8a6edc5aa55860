/*
 * Spawns clouds from this object's position. One appears at start, 0.1 to 0.5 units below it.
 * While the Game cloud flag is set, another appears 2 to 4 units below after each random 3 to 6
 * second countdown.
 */
using UnityEngine;

public class newoblako : MonoBehaviour {
	public GameObject CloudPrefab;
	Vector3 origin;
	GameObject cloud;
	float spawnTimer=3;

	void Awake()
	{
	


	}
	void Start () {
	

		origin = transform.position;
		cloud=Instantiate(CloudPrefab) as GameObject;
		cloud.transform.position = new Vector3 (origin.x,origin.y-Random.Range(0.1f,0.5f),0);




	}
	
	// Update is called once per frame
	void Update () {
		if (Camera.main.GetComponent<Game> ().oblakoflag) {


			if (spawnTimer >= 0) {
					spawnTimer -= Time.deltaTime;
			}


			// The timer is reset only when a cloud spawns. While the flag is off, it stays paused.
			if (spawnTimer<=0)
			{
					cloud = Instantiate (CloudPrefab) as GameObject;
					cloud.transform.position = new Vector3 (origin.x, origin.y - Random.Range (2f, 4f), 0);
					spawnTimer = Random.Range (3f,6f);
			}


		}
	}

}
