/*
 * Sound toggle. Every frame the sprite shows onSprite when GamePlay._iSound is 1 and offSprite
 * otherwise, while alpha pulses between 1 and 0.3. A non-drag click flashes the button fast, and
 * 0.5 s later flips _iSound between 0 and 1 and restores the normal pulse.
 */
using UnityEngine;

public class ButtonSound : MonoBehaviour {
	
	public Sprite 	offSprite;	
	public Sprite 	onSprite;
	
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
		
		// Either end flips the pulse direction and restarts the timer.
		if(Mathf.Approximately(transform.renderer.material.color.a, m_fMinAlpha)){
			m_bIsBlack = false;
			m_fTimeBegin = 0;
		}
		else if(transform.renderer.material.color.a == 1.0f){
			m_bIsBlack = true;
			m_fTimeBegin = 0;
		}
		//-------------------------------------------------------------------------------
		
		if(GamePlay._iSound == 1){	
			transform.GetComponent<SpriteRenderer>().sprite = onSprite;		
		}
		else{	
			transform.GetComponent<SpriteRenderer>().sprite = offSprite;
		}
	}
	
	void OnMouseDown (){
		transform.localScale = transform.localScale*1.2f;
		_bDrag = false;
		_fMouseX = Input.mousePosition.x;
	}
	
	void OnMouseUp(){
		if(transform.localScale.z > 1.0f){
			transform.localScale = transform.localScale/1.2f;
		}
		
		
		if(_bDrag == true){
			return;
		}
		
		m_fSpeed = 20.0f;
		m_fMinAlpha = 0.1f;
		Invoke("OnOffSound",0.5f);
		Invoke("ResetSpeed",0.5f);
		
		// Checked before the delayed toggle, so the click sound plays only when sound is off and
		// about to be turned on.
		if(GamePlay._iSound == 0){
			audio.Play();
		}
	}
	
	/// <summary>
	/// Runs after the same 0.5 s delay as OnOffSound, returning the pulse to speed 1 between 1 and
	/// 0.3.
	/// </summary>
	void ResetSpeed(){
		m_fSpeed = 1;
		m_fMinAlpha = 0.3f;
	}
	
	void OnOffSound(){
		// Any value other than 1 becomes 1.
		if(GamePlay._iSound == 1){
			GamePlay._iSound = 0;
		}
		else{
			GamePlay._iSound = 1;
		}
	}
}
