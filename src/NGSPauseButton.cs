/*
 * Toggles the pause menu and sets each object in disableOnPause to the opposite state. The menu
 * starts hidden, and MenuScene loads the menu by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NGSPauseButton : MonoBehaviour {
	
	public Transform pauseMenu;
	
	public GameObject[] disableOnPause;
	
	public string menuSceneName;
	
	// Use this for initialization
	void Start () {
		
		pauseMenu.gameObject.SetActive( false );
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void OnButton(){
		
		// act is true when the menu is about to open.
		bool act = !pauseMenu.gameObject.activeSelf;
		
		pauseMenu.gameObject.SetActive( act );
		
		foreach( GameObject g in disableOnPause )
			g.SetActive( !act );
		
	}
	
	public void MenuScene(){

		SceneManager.LoadScene(menuSceneName);
	}
	
}
