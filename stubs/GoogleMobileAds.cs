// Plain stand-in for the Google Mobile Ads plug-in. There is no ad server here: a request is
// answered with a failure and no ad ever loads or shows.
using System;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public enum AdPosition
	{
		Top,
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class BannerView
	{
		// No ad ever loads, so this never fires.
		public event EventHandler<EventArgs> AdLoaded { add { } remove { } }
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
		}

		public void LoadAd(AdRequest request)
		{
			AdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad server" });
		}

		public void Show()
		{
		}

		public void Hide()
		{
		}

		// No banner is ever shown, so there is nothing to release.
		public void Destroy()
		{
		}
	}

	public class InterstitialAd
	{
		public InterstitialAd(string adUnitId)
		{
		}

		public bool IsLoaded() { return false; }

		public void Show()
		{
		}
	}
}
