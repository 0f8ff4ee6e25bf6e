/*
 * Runs the level-select screen. It restores the saved level index, clamped to 0..20, lays the
 * level buttons 291 units apart so the current one sits at x=0, and reads each level's saved star
 * count. Each frame it shows the mission label and stars after a one-second delay, applies level
 * steps requested through the static _iPrevNext, and drags the button row with the mouse, snapping
 * back to the current level on release. Music volume follows GamePlay._iMusic.
 */
using UnityEngine;

public class Level : MonoBehaviour
{
    public GameObject labelLevel;
    private UILabel uiLabelLevel;
    public static int _iLevel = 0;
    /// <summary>
    /// -1 steps back and 1 steps forward; Update applies the step once and resets it to 0.
    /// </summary>
    public static int _iPrevNext;
	public Transform[] buttonLevel = new Transform[21];
	public Sprite[] bgsprite = new Sprite[21];
	public GUIStyle backStype;
	int m_iNumLevel = 21;
	public Transform[] star =  new Transform[3];
	int[] m_iNumStar = new int[21];
	void Start () 
	{
		transform.position = new Vector3(0, GamePlay.deltaBanner, 0);
		Invoke("OpenTheDoor",0.5f); 
		_iLevel = PlayerPrefs.GetInt("level");
		if( _iLevel < 0 )
		{
			_iLevel = 0;
		}
		else if( _iLevel > 20 )
		{
			_iLevel = 20;
		}
		// Shifting the row left by _iLevel*291 puts the current level at x=0; for level 3 the
		// first button sits at x=-873.
		buttonLevel[0].transform.position = new Vector3(0 - _iLevel*291, GamePlay.deltaBanner, 0);
		for( int i = 1 ; i < m_iNumLevel; i ++ )
		{
			buttonLevel[i].transform.position = buttonLevel[0].transform.position + new Vector3(i*291,0,0);
		}
		// Places the slot after the last level one more spacing to the right.
		buttonLevel[m_iNumLevel].transform.position = buttonLevel[0].transform.position + new Vector3(m_iNumLevel*291,0,0);
		transform.GetComponent<SpriteRenderer>().sprite = bgsprite[_iLevel];
		uiLabelLevel = labelLevel.gameObject.GetComponent<UILabel>();
		for( int i = 0 ; i < m_iNumLevel; i++ )
		{
			string name =  "star" + i;
			// Keys run from star0 to star20; a missing key reads as 0, so unplayed levels show no
			// stars.
			m_iNumStar[i] = PlayerPrefs.GetInt( name );

		}
		Invoke("PlayMusic", 0.5f);
	}
	void PlayMusic()
	{
		audio.Play();
	}

	float m_fMouseOffset = 0;
	float m_fTimeShowLabel = 1.0f;
	// Update is called once per frame
	void Update () 
	{ 
		// The label stays blank for the first second and while the door status is 2.
		if( m_fTimeShowLabel > 0 || DoorControl._iStatus == 2)
		{
			m_fTimeShowLabel -= Time.deltaTime;
			uiLabelLevel.text = string.Empty;
		}
		else if( m_iNumLevel > _iLevel )
		{
			uiLabelLevel.text = "Mission #"+ (_iLevel+1).ToString();
			if( m_iNumStar[_iLevel] == 3 )
			{
				star[0].transform.renderer.enabled = true;
				star[1].transform.renderer.enabled = true;
				star[2].transform.renderer.enabled = true;
			}
			else if( m_iNumStar[_iLevel] == 2 )
			{
				star[0].transform.renderer.enabled = true;
				star[1].transform.renderer.enabled = true;
				star[2].transform.renderer.enabled = false;
			}
			else if( m_iNumStar[_iLevel] == 1 )
			{
				star[0].transform.renderer.enabled = true;
				star[1].transform.renderer.enabled = false;
				star[2].transform.renderer.enabled = false;
			}
			else if( m_iNumStar[_iLevel] == 0 )
			{
				star[0].transform.renderer.enabled = false;
				star[1].transform.renderer.enabled = false;
				star[2].transform.renderer.enabled = false;
			}
		}
        else if (_iLevel == m_iNumLevel)
        {
            uiLabelLevel.text = "Galaxy Defense 2";
        }
		if( _iPrevNext == -1 )
		{
			_iPrevNext = 0;
			PrevLevel();
		}
		else if( _iPrevNext == 1)
		{
			_iPrevNext = 0;
			NextLevel();
		}
		if (Input.GetMouseButtonDown(0))
        {
            m_fMouseOffset = Input.mousePosition.x;
		}
		if (Input.GetMouseButtonUp(0))
        {
            // On release every button is re-laid from _iLevel, which discards the drag offset.
            buttonLevel[0].transform.position = new Vector3(0 - _iLevel*291, GamePlay.deltaBanner, 0);				
			for( int i = 1 ; i <= m_iNumLevel; i ++ )
			{
				buttonLevel[i].transform.position = buttonLevel[0].transform.position + new Vector3(i*291,0,0);
			}
			transform.GetComponent<SpriteRenderer>().sprite = bgsprite[_iLevel];
		}
		// The delta is measured from the last sampled x, which is re-sampled on every moved frame,
		// so the drag is applied in increments.
		float deltaOffset = Input.mousePosition.x - m_fMouseOffset;
        if ( Input.GetMouseButton(0) && deltaOffset != 0 )
        {
			for( int i = 0 ; i <= m_iNumLevel; i ++ )
			{
				Vector3 vec = buttonLevel[i].transform.position;
				vec.x+= deltaOffset;
				buttonLevel[i].transform.position = vec;
			}
			m_fMouseOffset = Input.mousePosition.x;
		}
		if( GamePlay._iMusic == 1 ) audio.volume = 1.0f;
		else audio.volume = 0.0f;
	}
	
	void NextLevel()
	{
		// _iLevel can reach m_iNumLevel, the slot after the last mission, where the label shows
		// the closing text instead of a mission number.
		if( _iLevel < m_iNumLevel )
		{
			_iLevel ++;
			transform.GetComponent<SpriteRenderer>().sprite = bgsprite[_iLevel];
			for( int i = 0 ; i <= m_iNumLevel; i ++ )
			{
				buttonLevel[i].transform.position = buttonLevel[i].transform.position + new Vector3(-291,0,0);
			}
		}
	}
	
	void OpenTheDoor()
	{
		DoorControl._iStatus = 1;
	}
	
	/// <summary>
	/// Mirror of NextLevel: it stops at 0 and shifts the row right by one spacing.
	/// </summary>
	void PrevLevel()
	{
		if( _iLevel > 0 )
		{
			_iLevel --;
			transform.GetComponent<SpriteRenderer>().sprite = bgsprite[_iLevel];
			for( int i = 0 ; i <= m_iNumLevel; i ++ )
			{
				buttonLevel[i].transform.position = buttonLevel[i].transform.position + new Vector3(291,0,0);
			}
		}
	}
	void OnMouseDown() 
	{
       m_fMouseOffset = Input.mousePosition.x;
    }
}
