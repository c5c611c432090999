/*
 * Each frame copies one of the three shared LineColors colors, picked by type, onto the sprite, so
 * palette changes show at once.
 */
using UnityEngine;

public class LineSpriteColor : MonoBehaviour {

	public enum colorType{ background, midground, foreground }
	public colorType type = colorType.foreground;

	SpriteRenderer rend;

	// Use this for initialization
	void Start () {
		
		rend = GetComponent<SpriteRenderer>();
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// A value outside the three cases leaves the color unchanged.
		switch( type )
		{
			case colorType.background:
				rend.color = LineColors.instance.backgroundColor;
			break;
			case colorType.midground:
				rend.color = LineColors.instance.midColor;
			break;
			case colorType.foreground:
				rend.color = LineColors.instance.foregroundColor;
			break;
		}
		
	}
}
