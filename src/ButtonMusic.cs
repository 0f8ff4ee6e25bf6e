/*
 * Music toggle button that pulses its alpha and, every frame, shows onSprite or offSprite
 * according to the shared GamePlay._iMusic flag. A tap that is not a drag flashes the pulse. After
 * 0.5 s it flips the flag between 1 and 0 and restores the resting pulse, and the sprite follows
 * on the next frame.
 */
using UnityEngine;

public class ButtonMusic : MonoBehaviour {
	public Sprite onSprite;
	public Sprite offSprite;
	
	bool _bDrag = false;		// keo bam k?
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
		// The sprite is read from the static flag rather than stored locally, so a change made to
		// the flag by any other code also shows here.
		if(GamePlay._iMusic == 1){
			GetComponent<SpriteRenderer>().sprite = onSprite;
		}else{
			GetComponent<SpriteRenderer>().sprite = offSprite;
		}
	}
	
	void OnMouseDown() {
		transform.localScale = transform.localScale * 1.2f;
		_bDrag = false;
		_fMouseX = Input.mousePosition.x;
	}
	void OnMouseUp() {
		if(transform.localScale.z > 1f){
		transform.localScale = transform.localScale / 1.2f;
		}
		if(_bDrag){
			return;
		}
		// The flag changes only when OnOffMusic runs 0.5 s later, so a second tap within that
		// window schedules a second toggle that cancels the first.
		m_fSpeed = 20f;
		m_fMinAlpha = .1f;
		Invoke("OnOffMusic", .5f);
		Invoke("ResetSpeed", .5f);
		if(GamePlay._iSound == 1){
			audio.Play();
		}
	}
	
	void ResetSpeed(){
		m_fSpeed = 1f;
		m_fMinAlpha = .3f;
	}
	void OnOffMusic(){
		// Any value other than 1 counts as off and becomes 1.
		if(GamePlay._iMusic == 1){
			GamePlay._iMusic = 0;
		}else{
			GamePlay._iMusic = 1;
		}
	}
}
