using UnityEngine;
using GoogleMobileAds.Api;

public class SPAdShowInterstitial : MonoBehaviour
{
    // Start is called before the first frame update

    public bool showInterstitialAfterStart = true;
    /// <summary>
    /// Does nothing unless the ad manager has started and an interstitial has finished loading.
    /// </summary>
    void Start()
    {     
        if(showInterstitialAfterStart && SPAdmobManager.GetInstance() != null)
        {
            SPAdmobManager.GetInstance().ShowInterstitial();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
