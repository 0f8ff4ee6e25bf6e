/*
 * Rate button in the popup. Its alpha pulses between 1 and 0.3. A non-drag click plays its sound
 * when sound is on and switches to a fast flash between 1 and 0.1. After 0.3 s, Rate opens the
 * store page, saves rate as 1 in PlayerPrefs and clears the popup flags.
 */
using UnityEngine;

public class ButtonRatePopup : MonoBehaviour {
	
	bool _bDrag = false;
	float _fMouseX = 0;
	
	//-------------Fade color-------------
	bool m_bIsBlack = true;
	float m_fSpeed  = 1;
	float m_fMinAlpha = 0.3f;
	float m_fTimeBegin = 0;
	//-----------------------------------
	
	// Use this for initialization
	void Start () {
		renderer.material.color = gameObject.GetComponent<SpriteRenderer>().renderer.material.color;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButton(0)){
			if(Mathf.Abs(Input.mousePosition.x - _fMouseX) > 5.0f){
				_bDrag = true;
			}
		}
		//------------------------------------Fade color---------------------------------
		if(m_bIsBlack == true){
			m_fTimeBegin += Time.deltaTime;
			Color alpha = transform.renderer.material.color;
			alpha.a = Mathf.Lerp(1.0f,m_fMinAlpha,m_fSpeed*m_fTimeBegin);
			transform.renderer.material.color = alpha;
		}
		else{
			m_fTimeBegin += Time.deltaTime;
			Color alpha = transform.renderer.material.color;
			alpha.a = Mathf.Lerp(m_fMinAlpha,1.0f,m_fSpeed*m_fTimeBegin);
			transform.renderer.material.color = alpha;
		}
		
		// Reaching either end flips the direction and restarts the timer. Speed 20 makes each half
		// last 0.05 s.
		if(Mathf.Approximately(transform.renderer.material.color.a, m_fMinAlpha)){
			m_bIsBlack = false;
			m_fTimeBegin = 0;
		}
		else if(transform.renderer.material.color.a == 1.0f){
			m_bIsBlack = true;
			m_fTimeBegin = 0;
		}
		//-------------------------------------------------------------------------------
		
	}
	
	void OnMouseDown (){
		transform.localScale = transform.localScale*1.2f;
		_bDrag = false;
		_fMouseX = Input.mousePosition.x;
	}
	
	void OnMouseUp(){
		transform.localScale = transform.localScale/1.2f;
		if(_bDrag == true){
			return;
		}
		
		// Unlike the other buttons, no SetLight call follows, so the fast flash keeps running
		// after Rate.
		Invoke("Rate",0.3f);
		
		m_fSpeed = 20.0f;
		m_fMinAlpha = 0.1f;
								
		if(GamePlay._iSound == 1){
			audio.Play();
		}
	}
	
	void Rate(){
		Application.OpenURL("market://details?id=com.Pelvetro.TowerDefense");
		PopupRate.isShow = false;
		PlayerPrefs.SetInt("rate",1);
		// Clearing GamePlay.isShowRate lets ButtonPlay respond to presses again.
		GamePlay.isShowRate = false;
	}
	
}
