/*
 * Menu rate button with two arrow sprites. Start begins a loop in which SetMoveTrue and
 * SetMoveFalse call each other through Invoke: the left and right arrows slide outward while
 * fading for 0.7 s, then are held at fixed x positions for 1 s. A non-drag click, ignored while
 * the ads popup is shown, starts a fast flash of the button's own alpha. After 0.3 s, LoadRate
 * opens the store page, hides the rate popup and saves rate as 1 in PlayerPrefs.
 */
using UnityEngine;

public class ButtonRate : MonoBehaviour {
	
	public Transform left;
	public Transform right;
	
	bool m_bMove=false;	
	/// <summary>
	/// Resting x positions that the arrows are snapped back to every frame while they are not
	/// moving.
	/// </summary>
	float m_fRightPosX = 83;
	float m_fLeftPosX = -77;
	
	float m_fTimeBegin = 0;
	float m_fTimeWait = 1.0f;
	float m_fTimeMove = 0.7f;
	
	bool _bDrag = false;
	float _fMouseX = 0;
	
	bool m_bRate = false;
	float m_fTimeBeg = 0;
	//-------------Fade color-------------
	bool m_bIsBlack = true;
	float m_fSpe  = 15.0f;
	float m_fMinAlpha = 0.1f;
	//-----------------------------------
	
	// Use this for initialization
	void Start () {
		SetMoveTrue();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButton(0)){
			if(Mathf.Abs(Input.mousePosition.x - _fMouseX) > 5.0f){
				_bDrag = true;
			}
		}
		
		if(m_bMove == true){
			m_fTimeBegin += Time.deltaTime;
			
			Color color = right.transform.renderer.material.color;
			// Alpha goes from 1 to 0 over m_fTimeMove. At 70 units per second, each arrow travels
			// about 49 units in the 0.7 s.
			color.a  = Mathf.Lerp(1.0f,0.0f,m_fTimeBegin/m_fTimeMove);
			right.transform.renderer.material.color = color;
			Vector3 move = right.transform.position;
			move.x  += Time.deltaTime*70.0f;
			right.transform.position = move;
			
			color = left.transform.renderer.material.color;
			color.a  = Mathf.Lerp(1.0f,0.0f,m_fTimeBegin/m_fTimeMove);
			left.transform.renderer.material.color = color;
			move = left.transform.position;
			move.x  -= Time.deltaTime*70.0f;
			left.transform.position = move;
		}
		else{
			Vector3 move = right.position;
			move.x = m_fRightPosX;
			right.position = move;		
			
			move = left.position;
			move.x = m_fLeftPosX;
			left.position = move;
		}
		
		if(m_bRate == true){
			
			//-------------Fade color-------------
			if(m_bIsBlack == true){
				m_fTimeBeg += Time.deltaTime;
				Color color = transform.renderer.material.color;
				// Speed 15 makes each half of the flash between 1 and 0.1 last about 0.067 s.
				color.a = Mathf.Lerp(1.0f,m_fMinAlpha,m_fSpe*m_fTimeBeg);
				transform.renderer.material.color = color;
			}
			else{
				m_fTimeBeg += Time.deltaTime;
				Color color = transform.renderer.material.color;
				color.a = Mathf.Lerp(m_fMinAlpha,1.0f,m_fSpe*m_fTimeBeg);
				transform.renderer.material.color = color;
			}
			
			if(Mathf.Approximately(transform.renderer.material.color.a, m_fMinAlpha)){
				m_bIsBlack = false;
				m_fTimeBeg = 0;
			}
			else if(transform.renderer.material.color.a == 1.0f){
				m_bIsBlack = true;
				m_fTimeBeg = 0;
			}
			//-----------------------------------
		}
		
	}
	
	void SetMoveTrue(){
		m_bMove=true;		
		m_fTimeBegin = 0;
		Invoke("SetMoveFalse",m_fTimeMove);
	}
	
	
	void SetMoveFalse(){
		m_bMove=false;		
		Invoke("SetMoveTrue",m_fTimeWait);
	}
	
	
	void OnMouseDown (){
		if(Menu.isShowPopupAds==true){
			return;
		}
		
		transform.localScale = transform.localScale*1.2f;
		_bDrag = false;
		_fMouseX = Input.mousePosition.x;
	}
	
	void OnMouseUp(){
		
		if(Menu.isShowPopupAds==true){
			return;
		}
		
		if(transform.localScale.z > 1.0f){
			transform.localScale = transform.localScale/1.2f;
		}
		
		
		if(_bDrag == true){
			return;
		}
		
		m_bRate = true;
		Invoke("LoadRate",0.3f);
		
		if(GamePlay._iSound == 1){
			audio.Play();
		}
	}
	
	void LoadRate(){
		// Stopping the flash and setting alpha back to 1 leaves the button opaque instead of at
		// whatever point the flash reached.
		m_bRate = false;
		
		Color color = transform.renderer.material.color;
		color.a  = 1.0f;
		transform.renderer.material.color = color;
		Application.OpenURL("market://details?id=com.Pelvetro.TowerDefense");
		PopupRate.isShow = false;
		PlayerPrefs.SetInt("rate",1);
		GamePlay.isShowRate = false;
	}
}
