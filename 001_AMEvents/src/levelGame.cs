using UnityEngine;

public class levelGame : MonoBehaviour {
	private bool queued;

	void Start () {
	
	}
	void Update()
	{
		// The outcome is queued once; it is decided by the counters of that frame.
		if (queued) return;
		if (Camera.main.GetComponent<Game>().countbomb == 0 && Camera.main.GetComponent<Game>().contpump == 0)
		{
			Invoke("win",2);
			queued = true;
		}
		else if (Camera.main.GetComponent<Game>().contpump == 0)
		{
			Invoke("win", 2);
			queued = true;
		}else if(Camera.main.GetComponent<Game>().countbomb == 0)
        {
			Invoke("lose", 2);
			queued = true;
        }
	}
	void win()
	{
		Camera.main.GetComponent<Game>().Complete (true, 0);
	}
	void lose()
	{
		Camera.main.GetComponent<Game> ().Complete (false, 0);
	}
}
