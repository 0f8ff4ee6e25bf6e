/*
 * Sets up the main menu. On the first menu entry of a session it counts launches in PlayerPrefs
 * and, while the player hasn't rated, shows the rate popup on the fifth and tenth counted launch.
 * It then starts music, opens the door after half a second and requests a top smart banner, which
 * is shown after loading only in the menu or level scene and hidden on load failure. Escape opens
 * one random ads popup at a time, guarded by isShowPopupAds. The interstitial listener callbacks
 * log events; on start they show an ad saved earlier and request the next one.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;
using Adfresh2;
using PluginCheckUpdateWP8;
public class Menu : MonoBehaviour, AdListener 
{
	/// <summary>
	/// Static, so the rate check runs only on the first menu Start in the process.
	/// </summary>
	private static bool isGameStart = false;

	public Adfresh2.InterstitialAd ad;

    public static bool isShowPopupAds;
	// Use this for initialization
	void Start () 
    {
        ad.SetListener(this);

		transform.position = new Vector3(0,GamePlay.deltaBanner,0);
		CheckUpdateWP8.CheckForUpdatedVersion();
        if (isGameStart == false && PlayerPrefs.GetInt("rate")==0 )
		{
            int countRate = PlayerPrefs.GetInt("countRate");
            if (countRate == 4 || countRate == 9)
			{
				GameObject prefab = Resources.Load("Rate") as GameObject;
				prefab.transform.position = new Vector3( 0, -244+GamePlay.deltaBanner , 0);
				Instantiate(prefab);
				GamePlay.isShowRate = true;
			}
			countRate ++;
			PlayerPrefs.SetInt("countRate", countRate);
		}

		isGameStart = true;
		Screen.sleepTimeout = -1; 
        Application.targetFrameRate = 60;
		Invoke("OpenTheDoor",0.5f); 
		Invoke("PlayMusic", 0.5f);
        // The banner reference is static and outlives this object, so any previous banner is
        // destroyed before a new one is made.
        if (bannerView != null) bannerView.Destroy();
        bannerView = new BannerView("YOUR_ADMOB_BANNER_AD_UNIT_ID",
			AdSize.SmartBanner,AdPosition.Top);
        GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
		bannerView.LoadAd(request);
        bannerView.AdLoaded += this.HandleAdLoaded;
        bannerView.AdFailedToLoad += this.HandleAdFailedToLoad;
	}

    public static BannerView bannerView;

    void HandleAdLoaded(object sender, EventArgs args)
    {
        string levelName = Application.loadedLevelName;
        if ("menu" == levelName || "level" == levelName)
        {
            bannerView.Show();
        }
    }

    void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        bannerView.Hide();
    }
	
	void PlayMusic()
	{
		audio.Play();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKey(KeyCode.Escape))  
		{ 
            if (isShowPopupAds) return;
            int rand = UnityEngine.Random.Range(1, 11);
            // Range(1, 11) yields 1..10; values 5..10 collapse to 5, so AdsPopup5 gets six chances
            // in ten and AdsPopup1 to AdsPopup4 one each.
            if (rand > 4) rand = 5;
            GameObject obj = Instantiate(Resources.Load("Ads/AdsPopup" + rand)) as GameObject;
            obj.transform.position  =  new Vector3(0,0,0);
            isShowPopupAds = true;
 		} 
		if( GamePlay._iMusic == 1 ) audio.volume = 1.0f;
		else audio.volume = 0.0f;
	}
	void OpenTheDoor()
	{
		DoorControl._iStatus = 1;
	}

	#region AdListener implementation
	public void OnAdRequestDone (int code, string mess, Ad ad)
	{
        Debug.Log("Code : " + code);
        Debug.Log("Mess : " + mess);
        Debug.Log("Ad : " + ad);		
	}

	void AdListener.onAdLoaded ()
	{
        UnityEngine.Debug.Log ("Adfresh: Load Ad Done");
        ad.SaveAdToExternalStorage();
	}

	void AdListener.onAdFailedToLoad (string mess)
	{
		UnityEngine.Debug.Log ("Adfresh: Failed to load ad: " + mess);
	}
	void AdListener.onAdOpened ()
	{
		UnityEngine.Debug.Log ("Adfresh: Ad Opened, see it on screen");
	}
	void AdListener.onAdClosed ()
	{
		UnityEngine.Debug.Log ("Adfresh: Ad Closed ");
	}

	void AdListener.onAdStart ()
	{
        try
        {

			Debug.Log("On Start Ad in Menu");
			
			// A failure while loading or showing the saved ad is only logged, and a new request
			// still follows.
			ad.LoadAdFromExternalStorage();
			
			ad.ShowAd();
        }catch(Exception err){
			Debug.Log(err.Message);
		}
		Debug.Log("On Start Ad in Menu: Start Load AD");
		
		Adfresh2.AdRequest request = new Adfresh2.AdRequest();
		request.clientKey = SystemInfo.deviceUniqueIdentifier;
		request.sdkKey = "YOUR_ADFRESH_SDK_KEY";
		ad.LoadAd(request);
	}
	#endregion
}
