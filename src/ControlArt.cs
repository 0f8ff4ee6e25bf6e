/*
 * Drives a placeable turret. While unplaced it follows the pointer and shows an accept or reject
 * marker; once placed it targets tanks in range and fires the projectile kind chosen by typeArt.
 * Update handles dragging, targeting and reload timing. FixedUpdate settles a drop, either
 * destroying an overlapping turret or committing it and charging its price. Homing rockets live in
 * a five-slot array that controlRocket steers each frame. Types above 2 skip dragging and are
 * charged in Start.
 */
using UnityEngine;

public class ControlArt : MonoBehaviour {

	public Transform shadow;
	public Transform chassis;

	public Transform accept;
	public Sprite acc;
	public Sprite rej;

	public GameObject fire;

	/// <summary>
	/// Index into GamePlay's per-type price, range and reload tables; values above 2 are treated as
	/// already placed.
	/// </summary>
	public int typeArt;
	private bool done = false;
	/// <summary>
	/// Set by OnCollisionStay2D and cleared at the end of each FixedUpdate, so it reflects the
	/// contacts reported since the previous physics step.
	/// </summary>
	private bool background = false;
	private bool up = false;
	/// <summary>
	/// Makes FixedUpdate charge the price once, even though up stays true on every later step.
	/// </summary>
	private bool checkDone = false;
	private bool m_bCheckPother = false;

	private float deltaY = 0;
	/// <summary>
	/// Starts at 100 so the first shot fires as soon as a target is acquired, provided the type's
	/// reload is at most 100 seconds.
	/// </summary>
	private float m_fTime = 100;

	private GameObject tank;

	private int m_iMaxRocket = 5;
	/// <summary>
	/// Slots for live homing rockets. A slot counts as free when null, including after Unity has
	/// destroyed its object, so at most five fly at once.
	/// </summary>
	private GameObject[] rocket = new GameObject[5];
	/// <summary>
	/// Set when rockets are detonated for a lost target. While it is set, rockets that remain stop
	/// steering until a newly launched rocket clears it.
	/// </summary>
	private bool m_bRocketBang = false;

	private bool m_bIsShake = false;

	// Use this for initialization
	void Start () {
		if (typeArt > 2)
		{
			// Pre-placed types pay at once and skip the drag and drop logic, because done and up
			// are already true.
			GamePlay._iTotalMoney -= GamePlay._iPrice[typeArt];
			done = true;
			up = true;
		}
	}
	
	// Update is called once per frame
	void Update () {

		if (GamePlay._bPause == true)
		{
			transform.collider2D.enabled = false;
			return;
		}
		else
		{
			transform.collider2D.enabled = true;
		}

		if (done == false)
		{
			GamePlay.isCycle = true;

			SpriteRenderer sp = accept.GetComponent<SpriteRenderer>();
			if (background)
			{
				sp.sprite = rej;
			} 
			else
			{
				sp.sprite = acc;
			}

			GamePlay.posCycle = transform.position;
			// The range circle's scale is range over 150, so a range of 300 draws it at twice its
			// base size.
			GamePlay.scale = new Vector3(GamePlay.m_fRange[typeArt] / 150f, GamePlay.m_fRange[typeArt] / 150f, 1);

			if (Input.GetMouseButton(0))
			{
				// The turret sits deltaY pixels above the finger, at depth 10 from the camera.
				Vector3 screenPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y + deltaY, 10);
				transform.position = Camera.main.ScreenToWorldPoint(screenPos);

				Vector3 fingerPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
				// When the finger is at world y -312 or lower, the offset shrinks linearly. At y
				// -412 it is 150*100/200 = 75 pixels per 1024 of screen height instead of 150, and
				// at y -512 it reaches 0.
				if (fingerPos.y <= -512 + 200)
				{
					deltaY = 150 * (512 + fingerPos.y) / 200f * Screen.height / 1024f;
				}
				else
				{
					deltaY = 150 * Screen.height/1024f;
				}
			}
			else if (Input.GetMouseButtonUp(0))
			{
				// Release only marks up; FixedUpdate then commits or destroys the turret.
				GamePlay.isCycle = false;
				up = true;
				GamePlay.isTouchButton = false;
			}
		}
		else
		{
			if (typeArt < 3)
			{
				accept.transform.renderer.enabled = false;
				if (m_bIsShake == true)
				{
					// While shaking, the camera jumps every frame to a random offset between -3
					// and 4 on each axis. Otherwise it is held at the origin.
					float x = Random.Range(-3f, 4f);
					float y = Random.Range(-3f, 4f);
					Camera.main.transform.position = new Vector3(x, y, -10);
				}
				else
				{
					Camera.main.transform.position = new Vector3(0, 0, -10);
				}
			}

			if (tank == null)
			{
				findTargetTank ();
				// Types 7 and 11 show a continuous fire effect, with its sound, only while locked
				// on a target.
				if (typeArt == 7 || typeArt == 11)
				{
					fire.SetActive (false);
					audio.enabled = false;
				}
			}
			else
			{
				// A target is kept until it leaves range, and the following frame searches again.
				if (distance (tank) > GamePlay.m_fRange[typeArt])
				{
					tank = null;
				}
				else
				{
					chassis.transform.rotation = Quaternion.Euler(rotateCal(transform.position, tank.transform.position));
					if (typeArt == 7 || typeArt == 11)
					{
						fire.SetActive(true);
						if (GamePlay._iSound == 1)
						{
							audio.enabled = true;
						}
						fire.transform.rotation = Quaternion.Euler(rotateCal(transform.position, tank.transform.position));
					}
					m_fTime += Time.deltaTime;
					// The timer advances only while a target is locked. It fires once it reaches
					// the reload, then resets, so a reload of 1.5 fires at 0, 1.5 and 3 seconds of
					// lock.
					if (m_fTime >= GamePlay.m_fReload[typeArt])
					{
						m_fTime = 0;
						switch (typeArt)
						{
						case 0:
						{
							GameObject bullet = Resources.Load("bullet0") as GameObject;
							bullet.transform.position = transform.position;
							bullet.transform.localRotation = chassis.transform.localRotation;
							Instantiate(bullet);
							break;
						}
						case 1:
						{
							GameObject bullet = Resources.Load("bullet1") as GameObject;
							bullet.transform.position = transform.position;
							bullet.transform.localRotation = chassis.transform.localRotation;
							Instantiate(bullet);
							break;
						}
						case 2:
						{
							rocketArt2();
							break;
						}
						case 3:
						{
							GameObject bullet = Resources.Load("bullet3") as GameObject;
							bullet.transform.position = transform.position;
							bullet.transform.localRotation = chassis.transform.localRotation;
							Instantiate(bullet);
							break;
						}
						case 4:
						{
							GameObject bullet = Resources.Load("bullet4") as GameObject;
							bullet.transform.position = transform.position;
							bullet.transform.localRotation = chassis.transform.localRotation;
							Instantiate(bullet);
							break;
						}
						case 5:
						{
							rocketArt5();
							break;
						}
						case 6:
						{
							GameObject bullet = Resources.Load("bullet6") as GameObject;
							bullet.transform.position = transform.position;
							bullet.transform.localRotation = chassis.transform.localRotation;
							// Type 6 fires a pair, offset 20 units to either side along the
							// barrel's local up axis.
							bullet.transform.Translate(Vector3.up * (-20));
							Instantiate(bullet);
							GameObject bullet1 = Resources.Load("bullet6") as GameObject;
							bullet1.transform.position = transform.position;
							bullet1.transform.localRotation = chassis.transform.localRotation;
							bullet1.transform.Translate(Vector3.up * (20));
							Instantiate(bullet1);
							break;
						}
						case 7:
						{
							GameObject bullet = Resources.Load("bullet7") as GameObject;
							bullet.transform.position = transform.position;
							bullet.transform.localRotation = chassis.transform.localRotation;
							Instantiate(bullet);
							break;
						}
						case 8:
						{
							GameObject bullet = Resources.Load("bullet8") as GameObject;
							bullet.transform.position = transform.position;
							bullet.transform.localRotation = chassis.transform.localRotation;
							Instantiate(bullet);
							break;
						}
						case 9:
						{
							rocketArt9();
							break;
						}
						case 10:
						{
							GameObject bullet = Resources.Load("bullet10") as GameObject;
							bullet.transform.position = transform.position;
							bullet.transform.localRotation = chassis.transform.localRotation;
							bullet.transform.Translate(Vector3.up * (-20));
							Instantiate(bullet);
							// Type 10 alternates barrels: one shot at -20 now, and one at +20 from
							// bulletArt10 half a reload later.
							Invoke("bulletArt10", GamePlay.m_fReload[typeArt]/2f);
							break;
						}
						case 11:
						{
							GameObject bullet = Resources.Load("bullet11") as GameObject;
							bullet.transform.position = transform.position;
							bullet.transform.localRotation = chassis.transform.localRotation;
							Instantiate(bullet);
							break;
						}
						case 12:
						{
							GameObject bullet = Resources.Load("bullet12") as GameObject;
							bullet.transform.position = transform.position;
							bullet.transform.localRotation = chassis.transform.localRotation;
							Instantiate(bullet);
							break;
						}
						case 13:
						{
							rocketArt13();
							break;
						}
						case 14:
						{
							GameObject bullet = Resources.Load("bullet14") as GameObject;
							bullet.transform.position = transform.position;
							bullet.transform.localRotation = chassis.transform.localRotation;
							Instantiate(bullet);
							break;
						}
						case 15:
						{
							rocketArt15();
							break;
						}
						case 16:
						{
							rocketArt16();
							break;
						}
						case 17:
						{
							rocketArt17();
							break;
						}
						default:
						{
							break;
						}
						}
					}
				}
			}

			if (GamePlay.shop == 1 || Upgrade.isCall == true)
			{
				transform.collider2D.enabled = false;
			}
			else
			{
				transform.collider2D.enabled = true;
			}
		}

		shadow.transform.position = new Vector3(0, -8, 0) + transform.position;
		controlRocket();
	}

	Vector3 rotateCal (Vector3 currentPos, Vector3 targetPos)
	{
		// Returns a z rotation in degrees from the offset's sine and cosine. A target straight
		// right (sin 0, cos 1) gives -180, straight left gives 0, and straight up (sin 1, cos 0)
		// gives -90. Equal positions give 0.
		Vector3 offset = targetPos - currentPos;
		float dis = Vector3.Distance(currentPos, targetPos);
		Vector3 tankAngle = new Vector3(0,0,0);
		if (dis != 0)
		{
			float sinA = offset.y / dis;
			float cosA = offset.x / dis;
			if (cosA >= 0)
			{
				tankAngle.z = Mathf.Asin(sinA) - Mathf.PI;
			}
			else
			{
				tankAngle.z = -Mathf.Asin(sinA);
			}
			tankAngle.z = tankAngle.z * Mathf.Rad2Deg;
		}
		return tankAngle;
	}

	void controlRocket ()
	{
		// Runs at the end of every unpaused Update. With no target, each live rocket is replaced
		// by a rocket_bang effect and destroyed, and m_bRocketBang is set.
		for (int i = 0; i < m_iMaxRocket; i++)
		{
			if (rocket[i] != null)
			{
				if (tank == null)
				{
					GameObject bang = Resources.Load("rocket_bang") as GameObject;
					bang.transform.position = rocket[i].transform.position;
					bang.transform.localRotation = rocket[i].transform.localRotation;
					Instantiate(bang);
					Destroy(rocket[i]);
					m_bRocketBang = true;
					continue;
				}
				else
				{
					if (m_bRocketBang == true)
					{
						continue;
					}
					else
					{
						Vector3 targetPos = tank.transform.position;
						Vector3 curPos = rocket[i].transform.position;
						rocket[i].transform.rotation = Quaternion.Euler(rotateCal(curPos, targetPos));
						// Each rocket turns to face the tank and closes in at 240 units per
						// second.
						rocket[i].transform.position = Vector3.MoveTowards(curPos, targetPos, 240f * Time.deltaTime);
					}
				}
			}
		}
	}

	void rocketArt2 ()
	{
		// Launches into the first free slot. With all five slots in flight no rocket is made,
		// although the reload timer has already been reset. The other rocketArt methods differ
		// only in the resource they load.
		for (int i = 0; i < m_iMaxRocket; i++)
		{
			if (rocket[i] == null)
			{
				GameObject bullet = Resources.Load("bullet2") as GameObject;
				bullet.transform.position = transform.position;
				bullet.transform.localRotation = chassis.transform.localRotation;
				rocket[i] = Instantiate(bullet) as GameObject;
				m_bRocketBang = false;
				break;
			}
		}
	}

	void rocketArt5 ()
	{
		for (int i = 0; i < m_iMaxRocket; i++)
		{
			if (rocket[i] == null)
			{
				GameObject bullet = Resources.Load("bullet5") as GameObject;
				bullet.transform.position = transform.position;
				bullet.transform.localRotation = chassis.transform.localRotation;
				rocket[i] = Instantiate(bullet) as GameObject;
				m_bRocketBang = false;
				break;
			}
		}
	}
	
	void rocketArt9 ()
	{
		for (int i = 0; i < m_iMaxRocket; i++)
		{
			if (rocket[i] == null)
			{
				GameObject bullet = Resources.Load("bullet9") as GameObject;
				bullet.transform.position = transform.position;
				bullet.transform.localRotation = chassis.transform.localRotation;
				rocket[i] = Instantiate(bullet) as GameObject;
				m_bRocketBang = false;
				break;
			}
		}
	}
	
	void rocketArt13 ()
	{
		for (int i = 0; i < m_iMaxRocket; i++)
		{
			if (rocket[i] == null)
			{
				GameObject bullet = Resources.Load("bullet13") as GameObject;
				bullet.transform.position = transform.position;
				bullet.transform.localRotation = chassis.transform.localRotation;
				rocket[i] = Instantiate(bullet) as GameObject;
				m_bRocketBang = false;
				break;
			}
		}
	}

	void rocketArt15 ()
	{
		for (int i = 0; i < m_iMaxRocket; i++)
		{
			if (rocket[i] == null)
			{
				GameObject bullet = Resources.Load("bullet15") as GameObject;
				bullet.transform.position = transform.position;
				bullet.transform.localRotation = chassis.transform.localRotation;
				rocket[i] = Instantiate(bullet) as GameObject;
				m_bRocketBang = false;
				break;
			}
		}
	}
	
	void rocketArt16 ()
	{
		for (int i = 0; i < m_iMaxRocket; i++)
		{
			if (rocket[i] == null)
			{
				GameObject bullet = Resources.Load("bullet16") as GameObject;
				bullet.transform.position = transform.position;
				bullet.transform.localRotation = chassis.transform.localRotation;
				rocket[i] = Instantiate(bullet) as GameObject;
				m_bRocketBang = false;
				break;
			}
		}
	}
	
	void rocketArt17 ()
	{
		for (int i = 0; i < m_iMaxRocket; i++)
		{
			if (rocket[i] == null)
			{
				GameObject bullet = Resources.Load("bullet17") as GameObject;
				bullet.transform.position = transform.position;
				bullet.transform.localRotation = chassis.transform.localRotation;
				rocket[i] = Instantiate(bullet) as GameObject;
				m_bRocketBang = false;
				break;
			}
		}
	}

	void bulletArt10 ()
	{
		GameObject bullet = Resources.Load("bullet10") as GameObject;
		bullet.transform.position = transform.position;
		bullet.transform.localRotation = chassis.transform.localRotation;
		bullet.transform.Translate(Vector3.up * 20);
		Instantiate(bullet);
	}

	/// <summary>
	/// Used by findTargetTank, where a null entry counts as 1500 away.
	/// </summary>
	float Distance (GameObject tank)
	{
		if (tank != null)
		{
			return Vector3.Distance (transform.position, tank.transform.position);
		}
		
		return 1500f;
	}
	
	void findTargetTank ()
	{
		// Picks the first tank in GamePlay.tanks that is within range, not the nearest one. With
		// none in range, tank stays null.
		int iMax = GamePlay.tanks.Count;
		if (iMax == 0)
		{
			tank = null;
			return;
		}
		else
		{
			for (int i = 0; i < iMax; i++)
			{
				GameObject target = GamePlay.tanks[i];
				if (GamePlay.m_fRange[typeArt] >= Distance (target))
				{
					tank = target;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Used each frame to check the locked target; a null target reads as 10000 away.
	/// </summary>
	float distance (GameObject tank)
	{
		if (tank != null)
		{
			return Vector3.Distance (transform.position, tank.transform.position);
		}
		
		return 10000f;
	}

	void ResetShake ()
	{
		m_bIsShake = false;
	}

	void FixedUpdate ()
	{
		if (GamePlay._bPause == true)
		{
			return;
		}

		if (typeArt > 2)
		{
			return;
		}

		if (up == true)
		{
			// A release while overlapping something removes the unplaced turret instead of placing
			// it.
			if (background == true && done == false)
			{
				Destroy (this.gameObject);
			}
			else
			{
				if (m_bCheckPother == false)
				{
					GameObject pother = Resources.Load("pother") as GameObject;
					pother.transform.position = transform.position;
					Instantiate(pother);
					m_bCheckPother = true;
					m_bIsShake = true;
					Invoke("ResetShake", 0.6f);
				}

				// Placement moves the turret to the player layer, freezes its rotation and makes
				// its body kinematic. It also raises the turret and its first child to sorting
				// order 8, above the second child at 7.
				gameObject.layer = LayerMask.NameToLayer("player");
				done = true;
				transform.rigidbody2D.fixedAngle = true;
				transform.rigidbody2D.isKinematic = true;
				gameObject.renderer.sortingOrder = 8;
				gameObject.transform.GetChild(0).renderer.sortingOrder = 8;
				gameObject.transform.GetChild(1).renderer.sortingOrder = 7;
				if (checkDone == false)
				{
					checkDone = true;
					GamePlay._iTotalMoney -= GamePlay._iPrice[typeArt];
				}
			}
		}
		if (background == true)
		{
			background = false;
		}
	}

	void OnCollisionEnter2D (Collision2D coll)
	{
		// Tank contact destroys only a placed turret, leaving a bang_01 effect; OnDestroy then
		// removes its rockets.
		if (done == true && coll.gameObject.tag == "tank")
		{
			GameObject bang = Resources.Load("bang_01") as GameObject;
			bang.transform.position = transform.position;
			Instantiate(bang);
			Destroy(this.gameObject);
		}
	}

	void OnCollisionStay2D (Collision2D coll)
	{
		background = true;
	}

	void OnMouseDown ()
	{
		if (GamePlay._bPause == true)
		{
			return;
		}

		// Tapping a turret shows its range circle, passes its type, position and press time to
		// Upgrade, and passes its transform to UpgradeDetail.
		GamePlay.isTouchButton = true;

		GamePlay.isCycle = true;
		GamePlay.scale = new Vector3(GamePlay.m_fRange[typeArt] / 150f, GamePlay.m_fRange[typeArt] / 150f, 1);
		GamePlay.posCycle = transform.position;

		Upgrade.typeArti = typeArt;
		Upgrade.action = 0;
		Upgrade.startPoint = transform.position;
		Upgrade.startTime = Time.time;
		UpgradeDetail.curArt = transform;
	}

	void OnDestroy ()
	{
		for (int i = 0; i < m_iMaxRocket; i++)
		{
			Destroy(rocket[i]);
		}
	}
}
