/*
 * Drives the walker back and forth between left and right along an eased path, speeding up over
 * time. Each bounce off an end rearranges the holes and scores a point. Start measures the
 * starting fraction, shares the holes' x range, and runs a 2.5 s intro before play. GameOver
 * launches the triangle, shrinks the play area, and rebuilds it from a prefab after 4 s.
 */
using UnityEngine;

public class LineWalk : MonoBehaviour {

	public Transform left;
	public Transform right;
	public Transform sprite;

	public LineHole[] holes;

	private float holeMinX = 0f;
	private float holeMaxX = 0f;
		
	public LineJump triangle;

	private float speed = 0f;
	private int holeSequence = 0;

	/// <summary>
	/// Fraction of the way from left to right, kept between 0 and 1 during play.
	/// </summary>
	public float position = 0f;
	
	public float holeMinSize = 1f;
	public float holeMaxSize = 3f;

	public float startSpeed = 1f;

	public float speedInc = 0.1f;

	private int lastHoleSetup = 2;
	private int holeSign = 1;

	public bool inPlay = false;

	NGSGameLogic logic;

	// Use this for initialization
	void Start () {
		
		logic = FindObjectOfType<NGSGameLogic>();

		position = Vector3.Distance( left.position, transform.position ) / Vector3.Distance( left.position, right.position );

		SetHoles();
		
		Intro();
		
	}

	void Intro(){
		
		Transform holder = transform.parent;
		
		holder.localScale = new Vector3( 30f, 30f, 10f);
		holder.position = new Vector3(0f, -60f, 0f );
		
		holder.gameObject.ScaleTo( Vector3.one, 3f, 0f );
		holder.gameObject.MoveTo( new Vector3(0f, -3f, 0f ), 3f, 0f );
		
		triangle.inMotion = false;
		
		Invoke("StartGame", 2.5f );
		
	}

	void StartGame(){
		
		logic.SetScore( 0 );
		
		inPlay = true;
		speed = 0.01f;
		triangle.inMotion = true;
	}

	public float Speed(){
		
		// For example, speed -0.8 gives 1.3, while speed 0.2 gives 0.7, which is raised to the
		// floor of 1.
		float val = Mathf.Abs( speed ) + 0.5f;
		
		return (val>1f) ? val : 1f;
	}

	void Restart(){

		logic.SetScore( 0 );

		Instantiate( Resources.Load( "GamePlayPrefab" ) );

		Destroy( transform.parent.gameObject );
		
	}

	void SetHoles(){
		
		// Sentinels, so the first hole sets both bounds.
		holeMinX = 100000f;
		holeMaxX = -100000f;

		foreach( LineHole hole in holes ){
			
			float lpx = hole.transform.localPosition.x;
			
			if( lpx<holeMinX )
				holeMinX = lpx;
			if( lpx> holeMaxX )
				holeMaxX = lpx;
		}

		foreach( LineHole hole in holes )
		{
			hole.xMax = holeMaxX;
			hole.xMin = holeMinX;
		}
	}
	void ArrangeHoles( int i, float scale ){

		logic.AddScore();

		int holesCount = holes.Length; 
		
		// Setups 1, 2 and 3 place holes at 0.5; at 0.2 and 0.8; and at 0.05, 0.5 and 0.95.
		i = Mathf.Clamp( i, 1, holesCount );

		lastHoleSetup = i;
		
		switch( i )
		{
			case 1:
				
				foreach( LineHole hole in holes )
					hole.Set( 0.5f, scale );
								
				break;
			case 2:

				holes[0].Set( 0.2f, scale );
				
				for( int k = 1; k < holesCount; k ++ )
					holes[k].Set( 0.8f, scale );
					
				break;
			case 3:

				holes[0].Set( 0.05f, scale );
				holes[1].Set( 0.50f, scale );

				for( int k = 2; k < holesCount; k ++ )
					holes[k].Set( 0.95f, scale );

				break;
		}
		
	}

	void ArrangeHoles(){

		// The int Range excludes its upper bound, so setups run from 1 to holes.Length and are
		// rerolled to differ from the last one.
		int setup = Random.Range(1, holes.Length+1 );
	
		while( setup == lastHoleSetup && holes.Length > 1 )
			setup = Random.Range(1, holes.Length+1 );

		ArrangeHoles( setup, Random.Range( holeMinSize, holeMaxSize ) );
		
	}

	void ArrangeHolesSequence(){
		
		// With three holes the setups run 1, 2, 3, 2, 1, 2, and so on, because the sign flips at
		// each end.
		holeSequence += holeSign;
		
		if( holeSequence >= holes.Length )
			holeSign = -1;
		
		if( holeSequence <= 1 )
			holeSign = 1;
		
		ArrangeHoles( holeSequence, holeMaxSize );
		
	}

	// Update is called once per frame
	void Update () {

		if( inPlay )
			GamePlay();

	}

	Vector3 oldVPos;

	void GamePlay(){
		
		position += speed * Time.deltaTime;
		
		// Reaching an end clamps position and reverses the direction of travel.
		if( position<0f )
		{
			position = 0f;
			speed = Mathf.Abs( speed );

			ArrangeHolesSequence();
		}
		else if( position>1f )
		{
			position = 1f;
			speed = -1f * Mathf.Abs( speed );

			ArrangeHolesSequence();
		}
		
		speed = SpeedIncrease( speed );
		
		oldVPos = transform.position;
		
		transform.position = Vector3.Lerp( left.position, right.position, SmoothFunction( position ) );

		float dif = transform.position.x - oldVPos.x;
		// The per-frame x move becomes a tilt of up to ±50 degrees, and rot moves a quarter of the
		// way toward it each frame. LineJump reads its size as the spark rate.
		dif = Mathf.Clamp( dif, -1f, 1f) * 50f;
		
		rot = 0.75f * rot + 0.25f * dif;
		sprite.transform.localEulerAngles = new Vector3( 0, 0, rot );
		
	}

	float rot = 0f;

	public float Velocity(){
		return Mathf.Abs( rot );
	}

	float SpeedIncrease( float s ){
		// Growth is per frame, so it depends on frame rate. From the 0.01 start, about 49 frames
		// at 1.1 reach 1, and after that the factor is 1.00005.
		if( Mathf.Abs(s)<startSpeed )
			s *= 1.1f;
		else
			s *= 1.00005f;
		
		return s;
	}

	float SmoothFunction( float x ){
		
		// Cosine ease: 0, 0.5 and 1 map to themselves, and the walker slows near each end.
		return ( 1f - Mathf.Cos( x * Mathf.PI ) ) * 0.5f;
		
	}
	
	public void GameOver(){
		
		if( !inPlay )
			return;
		
		inPlay = false;

		float dif = transform.position.x - oldVPos.x;
		// Turns the last frame's x move into units per second for the triangle's launch.
		dif /= Time.deltaTime;
		
		
		triangle.GameOver( new Vector2( dif, -10f ), 0f );

		transform.parent.gameObject.ScaleTo( new Vector3( 0, 1f, 1f ), 2f, 2f);
		
		Invoke("ShowAd", 2f );
		Invoke("Restart", 4f );

	}

	void ShowAd(){

		// No ad below a score of 10. If showing fails, a new interstitial is loaded.
		if( logic.GetScore()<10 )
			return;

		SPAdmobManager adMan = FindObjectOfType<SPAdmobManager>();
		if( !adMan.ShowInterstitial() )
			adMan.LoadInterstitial();
	}
	



}
