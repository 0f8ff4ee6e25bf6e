using UnityEngine;

public class ControlFreeze : MonoBehaviour {

	public int _iType;

	private float m_fTotalTime;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		m_fTotalTime += Time.deltaTime;
		// _iType must be a valid index into GamePlay.m_fFreeze, which sets the lifetime in
		// seconds.
		if (m_fTotalTime >= GamePlay.m_fFreeze[_iType])
		{
			Destroy(this.gameObject);
		}
	}
}
