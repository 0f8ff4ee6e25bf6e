/*
 * Back button that returns to the menu scene, either on the Escape key or on a tap that is not a
 * drag. Every frame it pulses its own alpha between 1 and a minimum. A trigger makes the pulse
 * faster and deeper, sets the door status after 0.3 s, and loads the menu 0.5 s after that,
 * clearing the ButtonPlay flags first.
 */
using UnityEngine;

public class ButtonBackLevel : MonoBehaviour {
	bool _bDrag = false;		// keo bam k?
	float _fMouseX;
	float m_fTimeBegin = 0f;
	bool m_bIsBlack = true;
	float m_fSpeed = 1f;
	float m_fMinAlpha = .3f;
	// Use this for initialization
	void Start () {
		renderer.material.color = gameObject.GetComponent<SpriteRenderer>().renderer.material.color;
	}
	
	// Update is called once per frame
	void Update () {
		// Escape skips the drag check and the press scaling, so localScale is not touched on this
		// path.
		if(Input.GetKeyDown(KeyCode.Escape)){
			MenuCallBack();
			if(GamePlay._iSound == 1){
				audio.Play();
			}
			return;
		}
		
		if(Input.GetMouseButton (0)){
			// A press counts as a drag once the pointer has moved more than 5 pixels horizontally
			// from where OnMouseDown recorded it, and OnMouseUp then ignores the release.
			if(Mathf.Abs(Input.mousePosition.x - _fMouseX) > 5){
				_bDrag = true;
			}
			
		}
		// Lam hieu ung mo dan dan
		if(m_bIsBlack){
			m_fTimeBegin += Time.deltaTime;
			Color tempColor = transform.renderer.material.color;
			// Lerp clamps t to 0..1, so at speed 1 a fade from 1 to the floor takes one second,
			// and at speed 20 it takes 0.05 s.
			tempColor.a = Mathf.Lerp(1f, m_fMinAlpha, m_fSpeed * m_fTimeBegin);
            transform.renderer.material.color = tempColor;
		}else{
			m_fTimeBegin += Time.deltaTime;
			Color tempColor = transform.renderer.material.color;
			tempColor.a = Mathf.Lerp(m_fMinAlpha, 1f, (m_fSpeed) * m_fTimeBegin);
            transform.renderer.material.color = tempColor;
		}
		// Reaching the floor flips the direction and restarts the timer; the fade-up branch then
		// climbs back to 1, where the second check flips it again.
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
		transform.localScale = transform.localScale / 1.2f;
		if(_bDrag){
			return;
		}
		MenuCallBack();
		
		if(GamePlay._iSound == 1){
			audio.Play();
		}

	}
	
	// button action
	
	void MenuCallBack(){
		// A faster pulse with a lower floor gives a quick flash; nothing in this class restores
		// these values before the scene loads.
		m_fSpeed = 20f;
		m_fMinAlpha = .1f;
		Invoke("CloseTheDoor", .3f);
	}
	void CloseTheDoor(){
		DoorControl._iStatus = 2;
		Invoke("loadMenu", .5f);
	}
	void loadMenu(){
		// Both flags are static, so they keep their values across the scene load unless they are
		// cleared here.
		if(ButtonPlay._bPlay){
			ButtonPlay._bPlay = false;
			ButtonPlay._bClose = false;
		}
        Application.LoadLevel("menu");
	}
}
