/*
 * Plays the defeat music when music is on and shows the interstitial ad if one is loaded. On
 * Android, the first Escape press closes the door after 0.5 seconds and loads the "level" scene
 * after one second, and m_bCheckCallMenu blocks repeats.
 */
using UnityEngine;

public class Defeat : MonoBehaviour {

	private bool m_bCheckCallMenu = false;

	// Use this for initialization
	void Start () {
	
		if (GamePlay._iMusic == 1)
		{
			audio.Play();
		}

		if (GamePlay.interstitial.IsLoaded())
		{
			GamePlay.interstitial.Show();
		}
	}
	
	// Update is called once per frame
	void Update () {

		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKey (KeyCode.Escape) == true && m_bCheckCallMenu == false)
			{
				m_bCheckCallMenu = true;
				Invoke("CloseTheDoor", 0.5f);
				Invoke("LoadMenu", 1);
				return;
			}
		}
	}

	void CloseTheDoor ()
	{
		DoorControl._iStatus = 2;
	}
	
	void LoadMenu ()
	{
		if (ButtonPlay._bPlay == true)
		{
			ButtonPlay._bPlay = false;
			ButtonPlay._bClose = false;
		}

		GamePlay._bPause = false;
		Application.LoadLevel("level");
	}
}
