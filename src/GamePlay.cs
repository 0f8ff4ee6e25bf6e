using UnityEngine;
using System.Collections.Generic;
using GoogleMobileAds.Api;

/// <summary>
/// The game's shared state: settings, money, the per-type turret tables and what is happening on
/// the map.
/// </summary>
public class GamePlay : MonoBehaviour
{
	// 1 on, 0 off.
	public static int _iSound = 1;
	public static int _iMusic = 1;

	public static bool isShowRate = false;
	public static bool _bPause = false;
	public static int _iMap = 0;
	// Scenes move down by this much to leave room for the banner at the top.
	public static float deltaBanner = -50;

	private const int m_iStartMoney = 500;
	public static int _iTotalMoney = m_iStartMoney;

	// One entry for each turret type 0-17.
	public static int[] _iPrice = new int[] { 100, 150, 200, 120, 150, 220, 180, 200, 250, 280, 300, 320, 350, 380, 400, 420, 450, 500 };
	public static float[] m_fRange = new float[] { 250, 280, 320, 270, 300, 340, 290, 200, 320, 360, 310, 220, 340, 380, 330, 400, 420, 450 };
	public static float[] m_fReload = new float[] { 0.8f, 1.2f, 2.0f, 0.7f, 1.0f, 1.8f, 0.9f, 0.2f, 0.9f, 1.6f, 1.2f, 0.2f, 0.8f, 1.5f, 0.7f, 1.4f, 1.3f, 1.2f };
	// Seconds each freeze effect type lasts.
	public static float[] m_fFreeze = new float[] { 1.5f, 2.5f, 3.5f };

	public static int move = 0;
	public static int shop = 0;
	public static bool isTouchButton = false;

	// The range circle: shown, where, and how large.
	public static bool isCycle = false;
	public static Vector3 posCycle;
	public static Vector3 scale;

	public static List<GameObject> tanks = new List<GameObject>();

	public static InterstitialAd interstitial = new InterstitialAd("YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID");

	/// <summary>
	/// Puts the level's running state back to a fresh start, before a mission loads.
	/// </summary>
	public static void ResetLevel()
	{
		_iTotalMoney = m_iStartMoney;
		_bPause = false;
		tanks.Clear();
		move = 0;
		shop = 0;
		isTouchButton = false;
		isCycle = false;
	}
}
