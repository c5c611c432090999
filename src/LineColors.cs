using UnityEngine;

/// <summary>
/// The theme: the three colours that the sprites and particles take.
/// </summary>
public class LineColors : MonoBehaviour {

	public static LineColors instance;

	public Color backgroundColor = new Color( 0.1f, 0.1f, 0.15f );
	public Color midColor = new Color( 0.45f, 0.5f, 0.6f );
	public Color foregroundColor = new Color( 0.95f, 0.95f, 1f );

	// Use this for initialization
	void Start () {
		
		instance = this;
		
	}
}
