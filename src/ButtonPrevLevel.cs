/*
 * Pulsing button that asks for the previous level. Its alpha swings between 1 and 0.3, starting
 * downward. A non-drag click sets Level._iPrevNext to -1 and plays its sound when sound is on.
 */
using UnityEngine;

public class ButtonPrevLevel : MonoBehaviour {
	
	bool _bDrag = false;
	float _fMouseX = 0;
	
	//--------Fade color-----------
	bool m_bIsBlack = true;
	float m_fTimeBegin = 0;
	//-----------------------------
	
	// Update is called once per frame
	void Update () {
		// Drag test: holding the button and moving more than 5 pixels horizontally from the x
		// saved on press marks a drag, which cancels the release action.
		if(Input.GetMouseButton(0)){
			if(Mathf.Abs(Input.mousePosition.x - _fMouseX) > 5.0f){
				_bDrag = true;
			}
		}
		//------------------------------------Fade color---------------------------------
		if(m_bIsBlack == true){
			m_fTimeBegin += Time.deltaTime;
			Color alpha = transform.renderer.material.color;
			// The lerp factor 0.7 × elapsed time reaches 1 after about 1.43 s, which ends each
			// half of the pulse.
			alpha.a = Mathf.Lerp(1.0f,0.3f,0.7f*m_fTimeBegin);
			transform.renderer.material.color = alpha;
		}
		else{
			m_fTimeBegin += Time.deltaTime;
			Color alpha = transform.renderer.material.color;
			alpha.a = Mathf.Lerp(0.3f,1.0f,0.7f*m_fTimeBegin);
			transform.renderer.material.color = alpha;
		}
		
		if(transform.renderer.material.color.a == 0.3f){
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
		
		Level._iPrevNext = -1;
		
		if(GamePlay._iSound == 1){
			audio.Play();
		}
	}
}
