/*
 * Keeps the object opaque for four seconds, fades its alpha to zero over two more, then destroys
 * it.
 */
using UnityEngine;

public class HoleBang : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	float m_fTotalTime = 0;
	float m_fTimeLive = 4;
	float m_fTimeRemove = 2;
	// Update is called once per frame
	void Update () 
	{
		m_fTotalTime += Time.deltaTime;
		if( m_fTotalTime >= m_fTimeLive )
		{
			m_fTimeRemove -= Time.deltaTime;
			Color alpha = transform.renderer.material.color;
			// Dividing by 2 maps the remaining time onto alpha 1 down to 0.
			alpha.a = m_fTimeRemove/2;
			transform.renderer.material.color = alpha;
		}

		if( m_fTimeRemove <= 0 )
		{
			Destroy( gameObject );
		}
	}
}
