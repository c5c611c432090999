using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Keeps one ad service alive across scenes with an interstitial preloaded.
/// </summary>
public class SPAdmobManager : MonoBehaviour
{


    static private SPAdmobManager instance = null;
    private BannerView bannerView;
    private InterstitialAd interstitial;

    public string IOSinterstitialID;
    public string IOSBannerID;
    public string AndroidInterstitialID;
    public string AndroidBannerID;

    protected SPAdmobManager()
    {
    }

    public static SPAdmobManager GetInstance()
    {
        return instance;
    }

    // Start is called before the first frame update
    void Start()
    {        
        // The first instance survives scene loads; later copies destroy their own game object and load no ad.
        if(instance == null)
        {
            instance = this;
            DontDestroyOnLoad(transform.gameObject);
        }
        else
        {
            Destroy(transform.gameObject);
            return;
        }

        LoadInterstitial();
    }

    public void LoadBanner()
    {
#if UNITY_IOS
        string adUnitId = IOSBannerID;
#else
        string adUnitId = AndroidBannerID;
#endif

        // Only one banner view is made; repeat calls keep the existing one.
        if(bannerView != null)
        {
            return;
        }

        // Create a 320x50 banner at the top of the screen.
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder()
        
        .Build();

        // Load the banner with the request.
        bannerView.LoadAd(request);
    }
    public void LoadInterstitial()
    {
#if UNITY_IOS
        string adUnitId = IOSinterstitialID;
#else
        string adUnitId = AndroidInterstitialID;
#endif

        // Release the previous ad before replacing it.
        DestroyInterstitial();
        interstitial = new InterstitialAd(adUnitId);
        // An interstitial is shown once, so closing it loads a fresh one.
        interstitial.OnAdClosed += Interstitial_OnAdClosed;


        AdRequest request = new AdRequest.Builder()
                        .AddTestDevice("YOUR_TEST_DEVICE_ID")
                        .Build();
        // Load the interstitial with the request.
        interstitial.LoadAd(request);
    }

    public void Interstitial_OnAdClosed(object sender, System.EventArgs e)
    {
        LoadInterstitial();
    }

    /// <summary>
    /// False when no ad was created or it has not finished loading.
    /// </summary>
    public bool ShowInterstitial()
    {
        if(interstitial == null)
        {
            return false;
        }

        if(interstitial.IsLoaded())
        {
            interstitial.Show();
            return true;
        }
        return false;
    }

    public void DestroyInterstitial()
    {

        if (interstitial != null)
        {
            interstitial.Destroy();
        }
    }
}
