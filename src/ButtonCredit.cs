/*
 * Credits button that, while idle, loops an animation on two linked transforms. For 0.7 s they
 * slide apart at 70 units per second while fading out, then they sit at fixed x positions for 1 s,
 * and two Invoke calls repeat the cycle. A tap that is not a drag, made while neither the rate
 * prompt nor the ads popup is shown, starts a fast alpha blink on the button, sets the door status
 * after 0.5 s and loads the credit scene after 1 s.
 */
using UnityEngine;

public class ButtonCredit : MonoBehaviour {
	bool _bDrag = false;		// keo bam k?
	float _fMouseX;
	public Transform left;
	public Transform right;
	
	// bien move cua cai duac
	bool m_bMove = false;
	/// <summary>
	/// Elapsed time in the current move phase; it is divided by m_fTimeMove so both transforms
	/// reach alpha 0 as the phase ends.
	/// </summary>
	float m_fTimeBegin = 0f;
	/// <summary>
	/// X positions that the two transforms are snapped back to whenever the move phase is off.
	/// </summary>
	float m_fRightPosX = 83f;
	float m_fLeftPosX = -77f;
	float m_fTimeWait = 1f;
	float m_fTimeMove = 0.7f;
	
	// bien do sang chop chop
	bool m_bRate = false;
	bool m_bIsBlack = true;
	float m_fTimeBeg = 0f;
	float m_fSpe = 15f;
	float m_fMinAlpha = .1f;
	
	// Use this for initialization
	void Start () {
		SetMoveTrue();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButton (0)){
			if(Mathf.Abs(Input.mousePosition.x - _fMouseX) > 5){
				_bDrag = true;
			}
			
		}
		if(m_bMove){
			m_fTimeBegin += Time.deltaTime;
			Color changColor = right.transform.renderer.material.color;
			// Example: 0.35 s into the phase, t = 0.35/0.7 = 0.5, so alpha is 0.5; over the whole
			// 0.7 s each transform drifts about 49 units.
			changColor.a = Mathf.Lerp(1f, 0f, m_fTimeBegin/m_fTimeMove);
			right.transform.renderer.material.color = changColor;
				
			Vector3 tPos = right.transform.position;
			tPos.x += Time.deltaTime*70f;
			right.transform.position = tPos;
			
			
			changColor = left.transform.renderer.material.color;
			changColor.a = Mathf.Lerp(1f, 0f, m_fTimeBegin/m_fTimeMove);
			left.transform.renderer.material.color = changColor;
				
			tPos = left.transform.position;
			tPos.x -= Time.deltaTime*70f;
			left.transform.position = tPos;
		}else{
			// Outside the move phase both transforms are pinned to their x positions every frame.
			// Alpha is not reset here, so it keeps its faded value until the next phase restarts
			// the lerp from 1.
			Vector3 pos = right.transform.position;
			pos.x = m_fRightPosX;
			right.transform.position = pos;
			
			pos = left.transform.position;
			pos.x = m_fLeftPosX;
			left.transform.position = pos;
		}
		
		if(m_bRate){
			
		// Lam hieu ung mo dan dan
			if(m_bIsBlack){
				m_fTimeBeg += Time.deltaTime;
				Color tempColor = transform.renderer.material.color;
				// With m_fSpe at 15, each half of the blink takes about 1/15 s.
				tempColor.a = Mathf.Lerp(1f, m_fMinAlpha, m_fSpe * m_fTimeBeg);
	            transform.renderer.material.color = tempColor;
			}else{
				m_fTimeBeg += Time.deltaTime;
				Color tempColor = transform.renderer.material.color;
				tempColor.a = Mathf.Lerp(m_fMinAlpha, 1f, (m_fSpe) * m_fTimeBeg);
	            transform.renderer.material.color = tempColor;
			}
			if(Mathf.Approximately(transform.renderer.material.color.a, m_fMinAlpha)){
				m_bIsBlack = false;
				m_fTimeBeg = 0f;
			}else if(transform.renderer.material.color.a == 1f){
				m_bIsBlack = true;
				m_fTimeBeg = 0f;
			}
		}
	}
	
	/// <summary>
	/// SetMoveTrue and SetMoveFalse schedule each other through Invoke, forming an endless cycle of
	/// 0.7 s moving and 1 s resting that Start begins once.
	/// </summary>
	void SetMoveTrue(){
		m_bMove = true;
		m_fTimeBegin = 0f;
		Invoke("SetMoveFalse", m_fTimeMove);
	}
	
	void SetMoveFalse(){
		m_bMove = false;
		Invoke("SetMoveTrue", m_fTimeWait);
	}
	
	void OnMouseDown() {
		if(GamePlay.isShowRate || Menu.isShowPopupAds){
			return;
		}
		transform.localScale = transform.localScale * 1.2f;
		_bDrag = false;
		_fMouseX = Input.mousePosition.x;
	}
	void OnMouseUp() {
		if(GamePlay.isShowRate || Menu.isShowPopupAds){
			return;
		}
		// The button shrinks only when z exceeds 1. If the base z is 1, a release with no
		// enlarging press before it (for example, one the popup check blocked) does not shrink the
		// button below its base.
		if(transform.localScale.z > 1f){
		transform.localScale = transform.localScale / 1.2f;
		}
		if(_bDrag){
			return;
		}
		
		m_bRate = true;
		
		Invoke("CloseTheDoor", .5f);
		Invoke("LoadCredit", 1f);
		
		if(GamePlay._iSound == 1){
			audio.Play();
		}

	}
	
	/// <summary>
	/// Stops the blink and restores full alpha before setting the door status to 2, so the button
	/// stays fully opaque while the door closes.
	/// </summary>
	void CloseTheDoor(){
		m_bRate = false;
		Color tempColor = transform.renderer.material.color;
		tempColor.a = 1f;
		transform.renderer.material.color = tempColor;
		DoorControl._iStatus = 2;
	}
	void LoadCredit(){
        Application.LoadLevel("credit");
	}
}
