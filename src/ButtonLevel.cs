/*
 * One button in a horizontally scrolling level selector, identified by _iType (0 to 20 for maps,
 * 99 for an external store link). Each frame it works out its scale, sprite, alpha and
 * clickability from its distance to x = 0. It enables its collider only near the centre and only
 * if the level is unlocked, and it writes the centred level into Level._iLevel. A valid tap resets
 * GamePlay, records the map, blinks the button, sets the door status after 0.5 s and loads the
 * matching map_N scene after 1 s.
 */
using UnityEngine;

public class ButtonLevel : MonoBehaviour {
	/// <summary>
	/// Highest unlocked level. Start reads it once from the "level" preference and clamps it to
	/// 0..20 to match the 21 sprite slots.
	/// </summary>
	int m_iLevel;
	bool _bDrag = false;		// keo bam k?
	float _fMouseX;
	public int _iType = 0;
	float m_fTimeBegin = 0f;
	bool m_bChoose = false;
	bool m_bIsBlack = true;
	float m_fSpeed = 20f;
	float m_fMinAlpha = .3f;
	
	/// <summary>
	/// Index i holds the sprite for level i; both arrays need 21 entries because _iType values up
	/// to 20 index them directly.
	/// </summary>
	public Sprite[] buttonSpriteBlack = new Sprite[21];
	public Sprite[] buttonSpriteNormal = new Sprite[21];
	
	void Start () {
		// GetInt returns 0 when the key is absent, so with no saved value only level 0 is
		// unlocked.
		m_iLevel = PlayerPrefs.GetInt("level");
		if(m_iLevel<0){
			m_iLevel = 0;
		}else if(m_iLevel > 20){
			m_iLevel = 20;
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButton (0)){
			if(Mathf.Abs(Input.mousePosition.x - _fMouseX) > 5){
				_bDrag = true;
			}
			
		}
		// The cast truncates toward zero, so x = -14.9 gives 14 and still counts as centred.
		int iAbs = Mathf.Abs((int)transform.position.x);
		if(iAbs >= 280){
			transform.localScale = new Vector3(0.7f,0.7f,1f);
		}else{
			// Scale falls linearly from 1.0 at the centre; for example, iAbs = 100 gives 0.7 +
			// 0.3*191/291 ≈ 0.897. From 280 outward it is fixed at 0.7, slightly below the 0.711
			// the formula would give at 280.
			float fScale = 0.7f+0.3f*(291 - iAbs)/291f;
			transform.localScale = new Vector3(fScale, fScale,1f);
		}
		// Only a button within 15 units of the centre can be tapped, and only if its level is
		// unlocked. The store button (99) is tappable whenever it is centred.
		if((iAbs < 15)&&((_iType <= m_iLevel)||(_iType == 99))){
			collider2D.enabled = true;
		}else{
			collider2D.enabled = false;
		}
		if(_iType<99){
			if(iAbs < 145){
				GetComponent<SpriteRenderer>().sprite = buttonSpriteNormal[_iType];
				
				if(_iType > m_iLevel){
					Color newColor = transform.renderer.material.color;
					// Locked levels range from alpha 0.2 at the edge of the band to 0.4 at the
					// centre, and unlocked levels from 0.4 to 1.0. For example, an unlocked level
					// at iAbs 72 gets 0.4 + 0.6*73/145 ≈ 0.702.
					newColor.a = 0.2f+0.2f*(145 - iAbs)/145f;
					transform.renderer.material.color = newColor;
				}else{
					Color newColor = transform.renderer.material.color;
					newColor.a = 0.4f+0.6f*(145 - iAbs)/145f;
					transform.renderer.material.color = newColor;
				}
				// Every button within 145 units writes Level._iLevel each frame, so when two are
				// inside that band, whichever Update runs last sets the value. OnMouseUp compares
				// against this value.
				Level._iLevel = _iType;
			}else{
				// Outside the band the dark sprite is shown, and alpha keeps whatever value it was
				// last given.
				GetComponent<SpriteRenderer>().sprite = buttonSpriteBlack[_iType];
				
			}
		}else if(_iType == 99){
			if(iAbs < 145){
				// 21 marks the store button, one past the last map index.
				Level._iLevel = 21;
			}
		}
		
		
		// Lam hieu ung mo dan dan
		if(m_bChoose){
			// This blink runs after the distance-based alpha above, so once the button is chosen
			// it overrides that alpha every frame. SetLight later raises the floor to 1, which
			// holds the button fully opaque.
			if(m_bIsBlack){
				m_fTimeBegin += Time.deltaTime;
				Color tempColor = transform.renderer.material.color;
				// At speed 20, each half of the blink lasts 0.05 s.
				tempColor.a = Mathf.Lerp(1f, m_fMinAlpha, m_fSpeed * m_fTimeBegin);
	            transform.renderer.material.color = tempColor;
			}else{
				m_fTimeBegin += Time.deltaTime;
				Color tempColor = transform.renderer.material.color;
				tempColor.a = Mathf.Lerp(m_fMinAlpha, 1f, (m_fSpeed) * m_fTimeBegin);
	            transform.renderer.material.color = tempColor;
			}
			if(transform.renderer.material.color.a == m_fMinAlpha){
				m_bIsBlack = false;
				m_fTimeBegin = 0f;
			}else if(transform.renderer.material.color.a == 1f){
				m_bIsBlack = true;
				m_fTimeBegin = 0f;
			}
		}
	}
	
	void OnMouseDown() {
		_bDrag = false;
		_fMouseX = Input.mousePosition.x;
	}
	void OnMouseUp() {
		if(_bDrag){
			return;
		}
		m_bChoose = true;
		// ResetLevel and m_bChoose are applied on every release that is not a drag, before the
		// switch checks whether this button is the centred level.
		GamePlay.ResetLevel();
		switch(_iType)
		{
			case 0:
				// A release is acted on only for the button currently recorded as centred; for
				// example, _iType 3 loads map_3 only when Level._iLevel is 3.
				if(Level._iLevel == _iType){
					GamePlay._iMap = _iType;
					Invoke("SetLight", .3f);
					Invoke("LoadMap0", 1f);
				}
				break;
			case 1:
				if(Level._iLevel == _iType){
					GamePlay._iMap = _iType;
					Invoke("SetLight", .3f);
					Invoke("LoadMap1", 1f);
				}
				break;
			case 2:
				if(Level._iLevel == _iType){
					GamePlay._iMap = _iType;
					Invoke("SetLight", .3f);
					Invoke("LoadMap2", 1f);
				}
				break;
			case 3:
				if(Level._iLevel == _iType){
					GamePlay._iMap = _iType;
					Invoke("SetLight", .3f);
					Invoke("LoadMap3", 1f);
				}
				break;
			case 4:
				if(Level._iLevel == _iType){
					GamePlay._iMap = _iType;
					Invoke("SetLight", .3f);
					Invoke("LoadMap4", 1f);
				}
				break;
			case 5:
				if(Level._iLevel == _iType){
					GamePlay._iMap = _iType;
					Invoke("SetLight", .3f);
					Invoke("LoadMap5", 1f);
				}
				break;
			case 6:
				if(Level._iLevel == _iType){
					GamePlay._iMap = _iType;
					Invoke("SetLight", .3f);
					Invoke("LoadMap6", 1f);
				}
				break;
			case 7:
				if(Level._iLevel == _iType){
					GamePlay._iMap = _iType;
					Invoke("SetLight", .3f);
					Invoke("LoadMap7", 1f);
				}
				break;
			case 8:
				if(Level._iLevel == _iType){
					GamePlay._iMap = _iType;
					Invoke("SetLight", .3f);
					Invoke("LoadMap8", 1f);
				}
				break;
			case 9:
				if(Level._iLevel == _iType){
					GamePlay._iMap = _iType;
					Invoke("SetLight", .3f);
					Invoke("LoadMap9", 1f);
				}
				break;
			case 10:
				if(Level._iLevel == _iType){
					GamePlay._iMap = _iType;
					Invoke("SetLight", .3f);
					Invoke("LoadMap10", 1f);
				}
				break;
			case 11:
				if(Level._iLevel == _iType){
					GamePlay._iMap = _iType;
					Invoke("SetLight", .3f);
					Invoke("LoadMap11", 1f);
				}
				break;
			case 12:
				if(Level._iLevel == _iType){
					GamePlay._iMap = _iType;
					Invoke("SetLight", .3f);
					Invoke("LoadMap12", 1f);
				}
				break;
			case 13:
				if(Level._iLevel == _iType){
					GamePlay._iMap = _iType;
					Invoke("SetLight", .3f);
					Invoke("LoadMap13", 1f);
				}
				break;
			case 14:
				if(Level._iLevel == _iType){
					GamePlay._iMap = _iType;
					Invoke("SetLight", .3f);
					Invoke("LoadMap14", 1f);
				}
				break;
			case 15:
				if(Level._iLevel == _iType){
					GamePlay._iMap = _iType;
					Invoke("SetLight", .3f);
					Invoke("LoadMap15", 1f);
				}
				break;
			case 16:
				if(Level._iLevel == _iType){
					GamePlay._iMap = _iType;
					Invoke("SetLight", .3f);
					Invoke("LoadMap16", 1f);
				}
				break;
			case 17:
				if(Level._iLevel == _iType){
					GamePlay._iMap = _iType;
					Invoke("SetLight", .3f);
					Invoke("LoadMap17", 1f);
				}
				break;
			case 18:
				if(Level._iLevel == _iType){
					GamePlay._iMap = _iType;
					Invoke("SetLight", .3f);
					Invoke("LoadMap18", 1f);
				}
				break;
			case 19:
				if(Level._iLevel == _iType){
					GamePlay._iMap = _iType;
					Invoke("SetLight", .3f);
					Invoke("LoadMap19", 1f);
				}
				break;
			case 20:
				if(Level._iLevel == _iType){
					GamePlay._iMap = _iType;
					Invoke("SetLight", .3f);
					Invoke("LoadMap20", 1f);
				}
				break;
			// The store button opens its URL at once, with no door change and no scene load.
			case 99:
				Application.OpenURL("market://details?id=com.pelvetro.GalaxyDefense.Transformers.TowerDefense");
				break;
			default:
				break;
		}
		
		if(GamePlay._iSound == 1){
			audio.Play();
		}
	}
	/// <summary>
	/// Freezes the blink at full alpha, then 0.2 s later (0.5 s after the tap) sets the door status
	/// to 2, ahead of the scene load at 1 s.
	/// </summary>
	void SetLight(){
		m_fMinAlpha = 1f;
		Invoke("CloseTheDoor", .2f);
	}
	void CloseTheDoor(){
		DoorControl._iStatus = 2;
	}
	/// <summary>
	/// Invoke takes a method name, so each map has its own loader, which loads the scene named map_
	/// followed by the level number.
	/// </summary>
	void LoadMap0(){
        Application.LoadLevel("map_0");
	}
	void LoadMap1(){
        Application.LoadLevel("map_1");
	}
	void LoadMap2(){
        Application.LoadLevel("map_2");
	}
	void LoadMap3(){
        Application.LoadLevel("map_3");
	}
	void LoadMap4(){
        Application.LoadLevel("map_4");
	}
	void LoadMap5(){
        Application.LoadLevel("map_5");
	}
	void LoadMap6(){
        Application.LoadLevel("map_6");
	}
	void LoadMap7(){
        Application.LoadLevel("map_7");
	}
	void LoadMap8(){
        Application.LoadLevel("map_8");
	}
	void LoadMap9(){
        Application.LoadLevel("map_9");
	}
	void LoadMap10(){
        Application.LoadLevel("map_10");
	}
	void LoadMap11(){
        Application.LoadLevel("map_11");
	}
	void LoadMap12(){
        Application.LoadLevel("map_12");
	}
	void LoadMap13(){
        Application.LoadLevel("map_13");
	}
	void LoadMap14(){
        Application.LoadLevel("map_14");
	}
	void LoadMap15(){
        Application.LoadLevel("map_15");
	}
	void LoadMap16(){
        Application.LoadLevel("map_16");
	}
	void LoadMap17(){
        Application.LoadLevel("map_17");
	}
	void LoadMap18(){
        Application.LoadLevel("map_18");
	}
	void LoadMap19(){
        Application.LoadLevel("map_19");
	}
	void LoadMap20(){
        Application.LoadLevel("map_20");
	}
}
