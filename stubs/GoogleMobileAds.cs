// Stand-in for the mobile ads SDK (GoogleMobileAds.Api): a requested ad is ready at once; showing one
// prints its unit id and closes it; a loaded banner prints its unit id and position.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public Builder AddTestDevice( string deviceId ) => this;
			public AdRequest Build() => new AdRequest();
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public enum AdPosition { Top }

	public class BannerView
	{
		readonly string adUnitId;
		readonly AdPosition position;

		public BannerView( string adUnitId, AdSize adSize, AdPosition position )
		{
			this.adUnitId = adUnitId;
			this.position = position;
		}

		public void LoadAd( AdRequest request ) => Console.WriteLine( "Banner: " + adUnitId + " at " + position );
	}

	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded;

		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd( string adUnitId ) => this.adUnitId = adUnitId;

		public void LoadAd( AdRequest request ) => loaded = true;
		public bool IsLoaded() => loaded;
		public void Destroy() => loaded = false;

		public void Show()
		{
			if( !loaded )
				return;
			loaded = false;
			Console.WriteLine( "Ad: " + adUnitId );
			OnAdClosed?.Invoke( this, EventArgs.Empty );
		}
	}
}
