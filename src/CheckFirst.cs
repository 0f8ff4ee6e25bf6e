using UnityEngine;

public class CheckFirst : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// GetInt returns 0 when the "checkFirst" key has not been saved.
		int iStatus = PlayerPrefs.GetInt("checkFirst");
		if (iStatus == 0)
		{
			PlayerPrefs.SetInt("checkFirst", 1);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
