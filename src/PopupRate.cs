using UnityEngine;

public class PopupRate : MonoBehaviour 
{
	public static bool isShow;
	// Use this for initialization
	void Start () 
	{
		isShow = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( isShow == false )
		{
			Destroy(gameObject);
		}
	}
}
