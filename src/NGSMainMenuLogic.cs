using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NGSMainMenuLogic : MonoBehaviour {

	public string gameplaySceneName;
	
	public bool autoContinue = true;

	public string moreGamesAndroidURL;
	public string moreGamesAppleURL = "itms-apps://itunes.com/apps/quarozacom";

	public Text scoreLabel;
	public Image titleImage;

	private float imW;
	private float imH;
	private float time = 0f;

	public bool animateTitle;

	// Use this for initialization
	void Start () {
		
		// While the InGame key exists, the menu is skipped and gameplay loads at once.
		if( autoContinue && PlayerPrefs.HasKey( "InGame" ) )
			NextScene();

		imW = titleImage.rectTransform.sizeDelta.x;
		imH = titleImage.rectTransform.sizeDelta.y;

		scoreLabel.text = LabelScoreText();

	}

	string LabelScoreText(){
		
		string sp = string.Empty;
		
		string hiStr = LoadHiScore().ToString();
		string ls = LoadLastScore().ToString();
		
		// Pads the last score so both numbers right-align. A best of 120 and a last score of 7
		// give two spaces.
		int s  = hiStr.Length - ls.Length;
		
		for( int i = 0; i < s; i ++ )
			sp += " ";
		
		return "HiScore: " + hiStr + "\nScore:   " + sp + ls;

	}
	
	// Update is called once per frame
	void Update () {
		
		if( animateTitle ){
			
			// The title tilts ±3 degrees, with a full swing taking about 12.6 s.
			time += Time.deltaTime / 2;
			
			titleImage.transform.localEulerAngles = new Vector3( 0, 0, Mathf.Sin( time ) * 3f );
			
		}
		
	}
	
	public void MoreGamesURL(){
#if UNITY_IOS
		Application.OpenURL( moreGamesAppleURL );
#else
		Application.OpenURL( moreGamesAndroidURL );
#endif
	}
	
	public void NextScene(){

		SceneManager.LoadScene(gameplaySceneName);

	}
	
	public static int LoadLastScore(){
		
		// A missing key is written as 0 first, so the read always finds it.
		if( !PlayerPrefs.HasKey("LastScore") )
			SetLastScore( 0 );
		
		return PlayerPrefs.GetInt("LastScore");
		
	}
	public static int LoadHiScore(){
		
		if( !PlayerPrefs.HasKey("HiScore") )
			PlayerPrefs.SetInt("HiScore", 0);
		
		return PlayerPrefs.GetInt("HiScore");
	}
	
	public static void SetLastScore( int s ){
		
		PlayerPrefs.SetInt("LastScore", s);
		
	}
	public static void SetHiScore( int s ){
		
		// An equal score is rewritten, and a lower one is never stored.
		if( s < LoadHiScore() )
			return;
		
		PlayerPrefs.SetInt("HiScore", s);
		
	}
		
	
}
