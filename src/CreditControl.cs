using UnityEngine;

public class CreditControl : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// OpenTheDoor sets status 1 half a second after the scene starts.
		Invoke("OpenTheDoor", 0.5f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OpenTheDoor ()
	{
		DoorControl._iStatus = 1;
	}
}
