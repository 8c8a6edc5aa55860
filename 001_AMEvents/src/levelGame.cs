using UnityEngine;

public class levelGame : MonoBehaviour {

	void Start () {
	
	}
	void Update()
	{
		if (Camera.main.GetComponent<Game>().countbomb == 0 && Camera.main.GetComponent<Game>().contpump == 0)
		{
			Invoke("win",2);
			
		}
		else if (Camera.main.GetComponent<Game>().contpump == 0)
		{
			Invoke("win", 2);
		
		}else if(Camera.main.GetComponent<Game>().countbomb == 0)
        {
			Invoke("lose", 2);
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
