/*
 * Moves the object up and down in a sine arc above the walker, buffers taps, and sprays sparks
 * while it is near the ground. GameOver hands it to 2D physics and destroys it 3 s later.
 */
using UnityEngine;

public class LineJump : MonoBehaviour {

	public float jumpHeight = 1;
	private float vert;
	private float speed = 3;
	/// <summary>
	/// Set by any key or click and cleared only when a jump starts, so a tap made mid-jump fires
	/// the next jump on landing.
	/// </summary>
	private bool pressed;

	public LineWalk lineWalk;

	public bool inMotion = true;

	public AudioClip[] soundJump;
	public AudioClip soundDeath;

	public ParticleSystem particles;

	AudioSource aSource;

	// Use this for initialization
	void Start () {
		aSource = GetComponent<AudioSource>();
	}

	void SoundJump(){
		aSource.PlayOneShot( soundJump[ Random.Range(0,soundJump.Length) ] );
	}
	void SoundDeath(){
		aSource.PlayOneShot( soundDeath );
	}

	
	// Update is called once per frame
	void Update () {
		
		if( Input.GetMouseButtonDown(0) || Input.anyKeyDown )
			pressed = true;

		if( inMotion )
		{
			if( vert<=0 && pressed )
			{
				// vert counts down from 1 to 0. Since Speed() is at least 1 and speed is 3, a jump
				// lasts at most a third of a second.
				vert = 1;
				SoundJump();
				pressed = false;
			}

			vert -= lineWalk.Speed() * speed * Time.deltaTime;
			vert = Mathf.Clamp( vert, 0f, jumpHeight );

			// Keeps a quarter of the old position, so it settles on (0, JumpFunction, 0): y =
			// 0.75f + 0.25y gives y = f.
			transform.localPosition = new Vector3( 0, 0.75f, 0 )*JumpFunction( vert ) + 0.25f * transform.localPosition;
		}

		SparkEmit();
		
	}

	void SparkEmit(){
		
		if( inMotion && vert<0.1f )
		{
			// Sparks only when nearly grounded; Velocity() capped at 10 gives at most 500 per
			// second.
			particles.emissionRate = Mathf.Clamp( lineWalk.Velocity(), 0f, 10f ) * 50f;
			particles.Play();
		}
		else
			particles.emissionRate = 0f;
	}
	
	float JumpFunction( float x ){
		
		return jumpHeight * Mathf.Sin( x * Mathf.PI);
		
	}
	
	public void GameOver( Vector2 linearVelocity, float angularVelocity ){

		if( !inMotion )
			return;

		inMotion = false;

		Rigidbody2D body2d = GetComponent<Rigidbody2D>();

		body2d.isKinematic = false;
		body2d.velocity = linearVelocity;
		body2d.angularVelocity = angularVelocity;

		transform.parent = null;
		
		SoundDeath();

		Invoke("RemoveAfterAnim", 3f );
		
	}

	void RemoveAfterAnim(){
		Destroy( gameObject );
	}


}
