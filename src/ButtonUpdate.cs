/*
 * Runs two looping animations on a menu button. The left and right transforms slide apart and fade
 * out, then snap back and pause. Once clicked, the button itself starts a fast alpha pulse. Start
 * launches the SetMoveTrue/SetMoveFalse Invoke chain, which toggles m_bMove for Update to read.
 * Press and release share a drag check against the pointer x recorded on press, and both are
 * ignored while GamePlay.isShowRate is set.
 */
using UnityEngine;

public class ButtonUpdate : MonoBehaviour {

	public Transform left;
	public Transform right;

	private bool m_bMove = false;
	private float m_fRightPosX = 83;
	private float m_fLeftPosX = -77;
	private float m_fTimeWait = 1f;
	private float m_fTimeMove = 0.7f;
	private float m_fTimeBegin = 0;

	private bool m_bIsBlack = true;
	private float m_fTimeBeg = 0;
	private float m_fSpe = 15;
	private float m_fMinAlpha = 0.1f;
	private bool _bDrag = false;
	private float _fMouseX;
	private bool m_bRate = false;

	// Use this for initialization
	void Start () {
		SetMoveTrue();
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetMouseButton(0))
		{
			if (Mathf.Abs(Input.mousePosition.x - _fMouseX) > 5)
			{
				_bDrag = true;
			}
		}

		if (m_bMove == true)
		{
            m_fTimeBegin += Time.deltaTime;

			Color color = right.transform.renderer.material.color;
			color.a = Mathf.Lerp(1, 0f, (m_fTimeBegin / m_fTimeMove));
			right.transform.renderer.material.color = color;
			Vector3 P = right.transform.position;
			// At 70 units per second over the 0.7 second move, each side travels about 49 units
			// while its alpha goes from 1 to 0.
			P.x += Time.deltaTime * 70f;
			right.transform.position = P;

			color = left.transform.renderer.material.color;
			color.a = Mathf.Lerp(1, 0f, (m_fTimeBegin / m_fTimeMove));
			left.transform.renderer.material.color = color;
			P = left.transform.position;
			P.x -= Time.deltaTime * 70f;
			left.transform.position = P;
		}
		else
		{
			Vector3 P = right.transform.position;
			// Outside the move phase both sides are pinned to their start x of 83 and -77, which
			// undoes the drift before the next cycle.
			P.x = m_fRightPosX;
			right.transform.position = P;

			P = left.transform.position;
			P.x = m_fLeftPosX;
			left.transform.position = P;
		}
		
		if (m_bRate == true)
		{
			if (m_bIsBlack)
			{
				m_fTimeBeg += Time.deltaTime;
				Color color = transform.renderer.material.color;
				// An m_fSpe of 15 makes each half of the pulse last 1/15 of a second, down to an
				// alpha of 0.1 and back.
				color.a = Mathf.Lerp(1, m_fMinAlpha, (m_fSpe * m_fTimeBeg));
				transform.renderer.material.color = color;
			}
			else
			{
				m_fTimeBeg += Time.deltaTime;
				Color color = transform.renderer.material.color;
				color.a = Mathf.Lerp(m_fMinAlpha, 1, (m_fSpe * m_fTimeBeg));
				transform.renderer.material.color = color;
			}

			if (Mathf.Approximately(transform.renderer.material.color.a, m_fMinAlpha))
			{
				m_bIsBlack = false;
				m_fTimeBeg = 0;
			}
			else if (transform.renderer.material.color.a == 1)
			{
				m_bIsBlack = true;
				m_fTimeBeg = 0;
			}
		}
	}

	void SetMoveTrue ()
	{
		m_bMove = true;
		m_fTimeBegin = 0;
		// Each move lasts m_fTimeMove and is followed by an m_fTimeWait pause, so one full cycle
		// takes 1.7 seconds.
		Invoke("SetMoveFalse", m_fTimeMove);
	}

	void SetMoveFalse ()
	{
		m_bMove = false;
		Invoke("SetMoveTrue", m_fTimeWait);
	}

	void OnMouseDown ()
	{
		if (GamePlay.isShowRate == true)
		{
			return;
		}

		transform.localScale = transform.localScale * 1.2f;
		_bDrag = false;
		_fMouseX = Input.mousePosition.x;
	}
	
	void OnMouseUp ()
	{
		if (GamePlay.isShowRate == true)
		{
			return;
		}

		if (transform.localScale.z > 1)
		{
			transform.localScale = transform.localScale / 1.2f;
		}
		
		if (_bDrag == true)
		{
			return;
		}
		
		m_bRate = true;
		if (GamePlay._iSound == 1)
		{
			audio.Play();
		}
	}
}
