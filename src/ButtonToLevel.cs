/*
 * Pulses this object's alpha. A click that is not a drag speeds up the pulse, closes the door and
 * loads the "level" scene one second later. OnMouseDown records the pointer x and enlarges the
 * object, and Update flags a drag. OnMouseUp undoes the scale and starts a timed Invoke chain of
 * SetLight, CloseTheDoor and LoadMenu.
 */
using UnityEngine;

public class ButtonToLevel : MonoBehaviour {
	
	private bool _bDrag = false;
	private float _fMouseX;
	
	private bool m_bIsBlack = true;
	private float m_fTimeBegin = 0;
	private float m_fSpeed = 1f;
	private float m_fMinAlpha = 0.3f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetMouseButton(0))
		{
			// A press becomes a drag once the pointer moves more than 5 pixels horizontally while
			// held, and OnMouseUp then ignores the release.
			if (Mathf.Abs(Input.mousePosition.x - _fMouseX) > 5)
			{
				_bDrag = true;
			}
		}

		if (m_bIsBlack)
		{
			m_fTimeBegin += Time.deltaTime;
			Color color = transform.renderer.material.color;
			// Lerp clamps its factor, so at speed 1 alpha falls from 1 to 0.3 over one second and
			// then holds exactly at 0.3, which lets the check below flip direction.
			color.a = Mathf.Lerp(1, m_fMinAlpha, (m_fSpeed * m_fTimeBegin));
			transform.renderer.material.color = color;
		}
		else
		{
			m_fTimeBegin += Time.deltaTime;
			Color color = transform.renderer.material.color;
			color.a = Mathf.Lerp(m_fMinAlpha, 1, (m_fSpeed * m_fTimeBegin));
			transform.renderer.material.color = color;
		}
		
		if (Mathf.Approximately(transform.renderer.material.color.a, m_fMinAlpha))
		{
			m_bIsBlack = false;
			m_fTimeBegin = 0;
		}
		else if (transform.renderer.material.color.a == 1)
		{
			m_bIsBlack = true;
			m_fTimeBegin = 0;
		}
	}
	
	void OnMouseDown ()
	{
		transform.localScale = transform.localScale * 1.2f;
		_bDrag = false;
		_fMouseX = Input.mousePosition.x;
	}
	
	void OnMouseUp ()
	{
		if (transform.localScale.z > 1)
		{
			transform.localScale = transform.localScale / 1.2f;
		}
		
		if (_bDrag == true)
		{
			return;
		}
		
		m_fSpeed = 20;
		m_fMinAlpha = 0.1f;
		
		Invoke("SetLight", 0.3f);
		Invoke("CloseTheDoor", 0.5f);
		Invoke("LoadMenu", 1);
		
		if (GamePlay._iSound == 1)
		{
			audio.Play();
		}
	}
	
	void SetLight ()
	{
		m_fSpeed = 1;
		// With the minimum at 1 both Lerps yield 1, so the pulse stops at full alpha until the
		// scene loads.
		m_fMinAlpha = 1f;
	}
	
	void CloseTheDoor ()
	{
		DoorControl._iStatus = 2;
	}
	
	void LoadMenu ()
	{
		if (ButtonPlay._bPlay == true)
		{
			ButtonPlay._bPlay = false;
			ButtonPlay._bClose = false;
		}

		GamePlay._bPause = false;
		Application.LoadLevel("level");
	}
}
