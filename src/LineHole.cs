using UnityEngine;

/// <summary>
/// A hole in the line. The walker moves it between xMin and xMax; the round ends when the figure is
/// on the line over it.
/// </summary>
public class LineHole : MonoBehaviour {

	public float xMin;
	public float xMax;

	public LineWalk lineWalk;

	/// <summary>
	/// Puts the hole at the 0–1 fraction between xMin and xMax and makes it scale wide.
	/// </summary>
	public void Set( float position, float scale ){
		
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3( xMin + ( xMax - xMin ) * position, p.y, p.z );
		
		Vector3 s = transform.localScale;
		transform.localScale = new Vector3( scale, s.y, s.z );
	}

	// Update is called once per frame
	void Update () {
		
		if( !lineWalk.inPlay )
			return;

		// A jump lifts the figure off the line; within half the hole's width it is over the hole.
		bool onLine = lineWalk.triangle.transform.localPosition.y < 0.1f;
		float dist = Mathf.Abs( lineWalk.transform.localPosition.x - transform.localPosition.x );

		if( onLine && dist < transform.localScale.x * 0.5f )
			lineWalk.GameOver();
	}
}
