using UnityEngine;

public class NGSNextScene : MonoBehaviour {

	public string nextScene;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Loads nextScene by name. The scene must be in the build settings.
	/// </summary>
	public void NextScene(){
		
		Application.LoadLevel( nextScene );
		
	}
	
}
