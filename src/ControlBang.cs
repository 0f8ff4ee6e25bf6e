using UnityEngine;

public class ControlBang : MonoBehaviour {

	/// <summary>
	/// Seconds this effect lives before destroying itself. Its sound is disabled when sound is off.
	/// </summary>
	public float _fTimeBang;

	private float m_fTotalTime;

	// Use this for initialization
	void Start () {
		if (GamePlay._iSound == 0)
		{
			transform.audio.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {

		m_fTotalTime += Time.deltaTime;
		if (m_fTotalTime >= _fTimeBang)
		{
			Destroy(this.gameObject);
		}
	}
}
