/*
 * Shows a native rate-us dialog when a prompt is due, pausing game time until it closes, and
 * stores the answer in PlayerPrefs so that later calls to RatePop can skip it. Rating or declining
 * mutes the prompt for the current app version, while choosing to be reminded records today's day
 * of the month and clears that mute.
 */
using UnityEngine;

public class SPRatePopUp : MonoBehaviour
{
    public string iPhoneAppID = string.Empty;
    public string androidAppURL = string.Empty;

    private string dontRate = "DontRate";

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void RatePop()
    {
        bool isNetworkConect = false;

        if(isNetworkConect)
        {
            return;
        }

        if(ShouldRate() == false)
        {
            return;
        }

        MobileNativeRateUs popUp = new MobileNativeRateUs("Like this game?", "Please rate to support future updates!");        
        popUp.SetAndroidAppUrl(androidAppURL);

       popUp.Start();

        popUp.OnComplete += OnRatePopUpClose;

        // Game time stays frozen until OnRatePopUpClose sets it back to 1.
        Time.timeScale = 0;
    }

    private void OnRatePopUpClose(MNDialogResult result) {

        Time.timeScale = 1;

        //parsing result
        switch (result) {
            case MNDialogResult.RATED:                
            Rated();
            break;

            case MNDialogResult.REMIND:
            Remind();
            //rate later action
            break;
            case MNDialogResult.DECLINED:
            Rated();
            break;
        }
    }    

    private void Remind()
    {
        // Only the day of the month is stored, so a reminder set on the 5th blocks the prompt on
        // any later 5th.
        PlayerPrefs.SetInt("RemindDate", System.DateTime.Today.Day);

        if(PlayerPrefs.HasKey(dontRate))
        {
            PlayerPrefs.DeleteKey(dontRate);
        }
    }

    private void Rated()
    {
        PlayerPrefs.SetString(dontRate, Application.version);
    }

    bool ShouldRate()
    {
        if(PlayerPrefs.HasKey(dontRate))
        {
            // A rating given at version 1.2 lets the prompt show again after an update to 1.3.
            return PlayerPrefs.GetString(dontRate) != Application.version;
        }
        else
        {
            if(PlayerPrefs.HasKey("RemindDate"))
            {
                return ((PlayerPrefs.GetInt("RemindDate")) != System.DateTime.Today.Day);
            }
            else
            {
                return true;
            }
        }
    }


    // Update is called once per frame
    void Update()
    {
        
    }
}
