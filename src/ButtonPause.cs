/*
 * Pause button. Escape or a non-drag click while the game is running sets GamePlay._bPause and
 * instantiates the pause prefab: after 0.5 s for Escape, at once for a click.
 */
using UnityEngine;

public class ButtonPause : MonoBehaviour {
	
	bool _bDrag = false;
	float _fMouseX = 0;	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetKeyDown(KeyCode.Escape) && GamePlay._bPause == false){
			GamePlay._bPause = true;
			Invoke("MenuCallPause",0.5f);
			return;
		}
		
		if(Input.GetMouseButton(0)){
			if(Mathf.Abs(Input.mousePosition.x - _fMouseX) > 5.0f){
				_bDrag = true;
			}
		}
	}
	
	void OnMouseDown (){
		if(GamePlay._bPause == true){
			return;
		}
		
		transform.localScale = transform.localScale*1.2f;
		_bDrag = false;
		_fMouseX = Input.mousePosition.x;
	}
	
	void OnMouseUp(){
		
		if(GamePlay._bPause == false){
			// Only shrinks when the z scale is above 1, matching the enlarge in OnMouseDown that a
			// paused press skips.
			if(transform.localScale.z > 1.0f){
					transform.localScale = transform.localScale/1.2f;
			}
		
			if(_bDrag == true){
				return;
			}
			
			MenuCallPause();
			GamePlay._bPause = true;
		}
		
		// Reached after every release while paused, and after non-drag releases otherwise.
		if(GamePlay._iSound == 1){
			audio.Play();
		}       
	}
	void MenuCallPause(){
		GameObject pause = Resources.Load("pause")    as GameObject;
 		// The position is set on the loaded prefab before Instantiate, so the copy appears at
 		// height GamePlay.deltaBanner.
 		pause.transform.position = new Vector3(0,GamePlay.deltaBanner,0);		
 		Instantiate(pause); 
	}
}
