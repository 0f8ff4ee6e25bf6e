/*
 * Start button. A non-drag click sets ButtonPlay._bPlay and plays its sound when sound is on. It
 * sets DoorControl._iStatus to 2 after 0.5 s and loads the scene named level after 1 s.
 */
using UnityEngine;

public class ButtonPlay : MonoBehaviour {
	
	bool _bDrag = false;
	float _fMouseX = 0;
	public static bool _bPlay = false;
	
	public static bool _bClose;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButton(0)){
			if(Mathf.Abs(Input.mousePosition.x - _fMouseX) > 5.0f){
				_bDrag = true;
			}
		}
	}
	
	void OnMouseDown (){
		// Presses and releases are ignored while the rate popup or the ads popup is shown, so
		// neither the scale nor the drag state changes.
		if((GamePlay.isShowRate == true)||(Menu.isShowPopupAds==true)){
			return;
		}
		
		transform.localScale = transform.localScale*1.2f;
		_bDrag = false;
		_fMouseX = Input.mousePosition.x;
	}
	
	void OnMouseUp(){
		
		if((GamePlay.isShowRate == true)||(Menu.isShowPopupAds==true)){
			return;
		}
		
		if(transform.localScale.z > 1.0f){
			transform.localScale = transform.localScale/1.2f;
		}
		
		
		if(_bDrag == true){
			return;
		}
		
		_bPlay = true;
		Invoke("CloseTheDoor",0.5f);
		Invoke("LoadLevel",1f);
		
		if(GamePlay._iSound == 1){
			audio.Play();
		}
	}
	
	void CloseTheDoor(){
		DoorControl._iStatus = 2;
	}
	
	void LoadLevel(){	
		Application.LoadLevel("level");
	}
}
