using UnityEngine;
using GoogleMobileAds.Api;

public class SPAdShowInterstitial : MonoBehaviour
{
    // Start is called before the first frame update

    public bool showInterstitialAfterStart = true;
    /// <summary>
    /// Does nothing unless an interstitial has already finished loading.
    /// </summary>
    void Start()
    {     
        if(showInterstitialAfterStart)
        {
            SPAdmobManager.GetInstance().ShowInterstitial();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
