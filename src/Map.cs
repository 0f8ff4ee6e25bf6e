using UnityEngine;

public class Map : MonoBehaviour 
{
	// Use this for initialization
	void Start ()
	{
		transform.position = new Vector3(0, GamePlay.deltaBanner, 0);
	}
	GameObject[] childs;
	// Update is called once per frame
	void Update () 
	{
	
	}
}
