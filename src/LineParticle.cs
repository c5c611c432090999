/*
 * Orbits the emitter around the world origin at radius, 10 degrees per second (a lap every 36 s),
 * and tints its particles with the shared mid color every frame.
 */
using UnityEngine;

public class LineParticle : MonoBehaviour {

	public float radius = 10f;
	public float angle = 0f;

	ParticleSystem particles;

	// Use this for initialization
	void Start () {
		particles = GetComponent<ParticleSystem>();
	}

	// Update is called once per frame
	void Update () {
		particles.startColor = LineColors.instance.midColor;

		angle += 10f * Time.deltaTime;
		// Wraps angle back into 0 to 360.
		if( angle < 0f )
			angle += 360f;
		else if( angle > 360f )
			angle -= 360f;

		float x = radius * Mathf.Cos( angle * Mathf.Deg2Rad );
		float y = radius * Mathf.Sin( angle * Mathf.Deg2Rad );

		transform.position = new Vector3( x, y, 0f );
		transform.eulerAngles = new Vector3( angle, 270f, 0f );
	}
}
