/*
 * Button that pulses its alpha and, on a tap that is not a drag, flashes fast. It settles at full
 * alpha at 0.3 s, sets the door status at 0.5 s, and loads the menu scene at 1 s after clearing
 * the pause flag and the ButtonPlay flags.
 */
using UnityEngine;

public class ButtonMenu : MonoBehaviour {
	bool _bDrag = false;
	float _fMouseX;
	float m_fTimeBegin = 0f;
	bool m_bIsBlack = true;
	float m_fSpeed = 1f;
	float m_fMinAlpha = .3f;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButton (0)){
			if(Mathf.Abs(Input.mousePosition.x - _fMouseX) > 5){
				_bDrag = true;
			}
			
		}
		// Lam hieu ung mo dan dan
		if(m_bIsBlack){
			m_fTimeBegin += Time.deltaTime;
			Color tempColor = transform.renderer.material.color;
			tempColor.a = Mathf.Lerp(1f, m_fMinAlpha, m_fSpeed * m_fTimeBegin);
            transform.renderer.material.color = tempColor;
		}else{
			m_fTimeBegin += Time.deltaTime;
			Color tempColor = transform.renderer.material.color;
			tempColor.a = Mathf.Lerp(m_fMinAlpha, 1f, (m_fSpeed) * m_fTimeBegin);
            transform.renderer.material.color = tempColor;
		}
		if(Mathf.Approximately(transform.renderer.material.color.a, m_fMinAlpha)){
			m_bIsBlack = false;
			m_fTimeBegin = 0f;
		}else if(transform.renderer.material.color.a == 1f){
			m_bIsBlack = true;
			m_fTimeBegin = 0f;
		}
	}
	
	void OnMouseDown() {
		transform.localScale = transform.localScale * 1.2f;
		_bDrag = false;
		_fMouseX = Input.mousePosition.x;
	}
	void OnMouseUp() {
		// The 1.2 press enlargement is undone only when z exceeds 1, so if the base z is 1,
		// repeated releases do not keep shrinking the button.
		if(transform.localScale.z > 1f){
		transform.localScale = transform.localScale / 1.2f;
		}
		if(_bDrag){
			return;
		}
		m_fSpeed = 20f;
		m_fMinAlpha = .1f;
		Invoke("SetLight", .3f);
		Invoke("CloseTheDoor", .5f);
		Invoke("LoadMenu", 1f);
		
		if(GamePlay._iSound == 1){
			audio.Play();
		}

	}
	
	/// <summary>
	/// With the floor at 1, both lerps return 1, so the pulse stays at full opacity for the rest of
	/// the time before the load.
	/// </summary>
	void SetLight(){
		m_fSpeed = 1f;
		m_fMinAlpha = 1f;
	}
	
	void CloseTheDoor(){
		DoorControl._iStatus = 2;
	}
	void LoadMenu(){
		if(ButtonPlay._bPlay){
			ButtonPlay._bPlay = false;
			ButtonPlay._bClose = false;
		}
		// The pause flag is static, so it is cleared here so that it does not carry over into the
		// menu scene.
		GamePlay._bPause = false;
        Application.LoadLevel("menu");
	}
}
