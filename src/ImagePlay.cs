/*
 * Blinks the object's material alpha. SetLight and SetDark call each other through Invoke, giving
 * five seconds lit, then half a second in the pulsing state. While lit and ButtonPlay._bPlay is
 * false, alpha is held at full. Otherwise alpha swings between 0.3 and 1, switching direction when
 * it reaches either end.
 */
using UnityEngine;

public class ImagePlay : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		SetLight();
	}

	float m_fTimeBegin  = 0;
	bool m_bLight  = true;
	bool  m_bIsBlack = true;
	float m_fTimeLight = 5.0f;
	float m_fSpeed = 30.0f;
	float m_fMinAlpha = 0.3f;
	// Update is called once per frame
	void Update () 
	{
	 	if( m_bLight == true && ButtonPlay._bPlay == false )
	 	{
			Color alpha = transform.renderer.material.color;
			alpha.a = 1.0f;
			transform.renderer.material.color = alpha;
		}
		else
		{
			if( m_bIsBlack == true )
		   	{
				m_fTimeBegin += Time.deltaTime;
				Color alpha = transform.renderer.material.color;
				// With speed 30, Lerp's factor reaches 1 after about 1/30 s, so each swing is
				// nearly instant.
				alpha.a = Mathf.Lerp(1, m_fMinAlpha, m_fSpeed*m_fTimeBegin);
				transform.renderer.material.color = alpha;
			}
			else
			{
				m_fTimeBegin += Time.deltaTime;
				Color alpha = transform.renderer.material.color;
				alpha.a = Mathf.Lerp(m_fMinAlpha, 1, m_fSpeed*m_fTimeBegin);
				transform.renderer.material.color = alpha;
			}
			if( transform.renderer.material.color.a == m_fMinAlpha )
			{
				m_bIsBlack = false;
				m_fTimeBegin = 0;
			}
			else if( transform.renderer.material.color.a == 1.0f )
			{
				m_bIsBlack = true;
				m_fTimeBegin = 0;
			}
		}
	}

	void SetLight()
	{
		m_bLight = true;
		Invoke("SetDark", m_fTimeLight );
	}
	void SetDark()
	{
		m_bLight = false;
		Invoke("SetLight", m_fTimeLight/10 );
	}
}
