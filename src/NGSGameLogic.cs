/*
 * Holds the run's score, offers every change to the stored best, and refreshes the label. GameOver
 * plays the banner, may show a rating popup and an ad, and returns to the menu after 3 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class NGSGameLogic : MonoBehaviour {

	public Text scoreLabel;

	public GameObject gameOverImage;
	
	/// <summary>
	/// Starts at -1, so the AddScore in Start brings it to 0.
	/// </summary>
	int score = -1;
	int combo = 0;

	public string nextScene;

	public bool loadADS = false;

	// Use this for initialization
	void Start () {

		AddScore();
		
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void AddScore(){
		AddScore( 1 );
	}
	public void AddScore( int s ){
		SetScore( score + s );
	}
	public void SetScore( int s ){
		
		score = s;
		
		// Only a score at or above the stored best is saved, so the best shown on the label
		// already counts the current score.
		NGSMainMenuLogic.SetHiScore( s );

		scoreLabel.text = LabelScoreText();
	}
	string LabelScoreText(){
		
		string hiStr = NGSMainMenuLogic.LoadHiScore().ToString();
		string sStr = score.ToString();
		
		return "HiScore: " + hiStr + " Score: " + sStr;
		
	}

	public int GetScore(){
		return score;
	}
	
	public void GameOver(){
		
		AnimateGameOver();

		if( score>1000 ){
			SPRatePopUp rater = FindObjectOfType<SPRatePopUp>();
			if( rater!=null )
				rater.RatePop();
		}

		if( loadADS )
			Invoke("LoadAd", 2f );

		Invoke("ReturnToMenu", 3 );

	}

	void LoadAd(){
		
		SPAdmobManager adman = FindObjectOfType<SPAdmobManager>();
		
		// After a failed show the interstitial is destroyed before a new one loads.
		if( !adman.ShowInterstitial() ){
			adman.DestroyInterstitial();
			adman.LoadInterstitial();
		}
	}

	public void ReturnToMenu(){

		NGSMainMenuLogic.SetLastScore( score );
		NGSMainMenuLogic.SetHiScore( score );
		
		// Removing InGame lets the menu appear instead of jumping straight back into gameplay.
		PlayerPrefs.DeleteKey( "InGame" );
		
		Application.LoadLevel( nextScene );
		
	}

	void AnimateGameOver() {
		
		if (gameOverImage == null)
			return;
			
		gameOverImage.SetActive(true);
		
		gameOverImage.ScaleTo( Vector3.one, 2f, 0f, EaseType.easeOutElastic);
		
	}
	
}
