using UnityEngine;

public class ColliderContr : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Disabling the collider while the shop, pause or upgrade overlay is up stops this object
		// from receiving taps.
		if (GamePlay.shop == 1 || GamePlay._bPause == true || Upgrade.isCall == true)
		{
			transform.collider2D.enabled = false;
		}
		else
		{
			transform.collider2D.enabled = true;
		}
	}
}
