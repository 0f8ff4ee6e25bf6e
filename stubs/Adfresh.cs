// Plain stand-in for the Adfresh ad SDK. It starts its cycle by calling the listener's onAdStart
// once it is given one; with no ad server, each request fails and there is never an ad to show.
using UnityEngine;

namespace Adfresh2
{
	public interface AdListener
	{
		void onAdStart();
		void onAdLoaded();
		void onAdFailedToLoad(string mess);
		void onAdOpened();
		void onAdClosed();
	}

	public class Ad
	{
	}

	public class AdRequest
	{
		public string clientKey;
		public string sdkKey;
	}

	public class InterstitialAd : MonoBehaviour
	{
		AdListener listener;

		public void SetListener(AdListener listener)
		{
			this.listener = listener;
			listener.onAdStart();
		}

		public void LoadAd(AdRequest request)
		{
			listener.onAdFailedToLoad("no ad server for " + request.sdkKey);
		}

		// No ad has loaded, so there is nothing to show, save or read back.
		public void ShowAd()
		{
		}

		public void SaveAdToExternalStorage()
		{
		}

		public void LoadAdFromExternalStorage()
		{
		}
	}
}
