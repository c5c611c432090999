// Stand-in for the tween plug-in's GameObject extensions (ScaleTo, MoveTo, EaseType): after the delay, a
// component on the object eases its local scale or its position from where it then is to the target.
using System;
using UnityEngine;

public enum EaseType { linear, easeOutElastic }

public static class TweenExtensions
{
	public static void ScaleTo( this GameObject target, Vector3 scale, float time, float delay, EaseType ease = EaseType.linear ) => Add( target, scale, time, delay, ease, true );

	public static void MoveTo( this GameObject target, Vector3 position, float time, float delay ) => Add( target, position, time, delay, EaseType.linear, false );

	static void Add( GameObject target, Vector3 to, float time, float delay, EaseType ease, bool scale )
	{
		Tween tween = target.AddComponent<Tween>();
		tween.to = to;
		tween.time = time;
		tween.delay = delay;
		tween.ease = ease;
		tween.scale = scale;
	}
}

public class Tween : MonoBehaviour
{
	public Vector3 from, to;
	public float time, delay, elapsed;
	public EaseType ease;
	public bool scale, begun;

	void Update () {
		elapsed += Time.deltaTime;
		if( elapsed < delay )
			return;
		if( !begun )
			from = scale ? transform.localScale : transform.position;
		begun = true;

		float f = Mathf.Clamp( ( elapsed - delay ) / time, 0f, 1f );
		if( ease == EaseType.easeOutElastic && f < 1f )
			f = 1f + (float)Math.Pow( 2, -10 * f ) * Mathf.Sin( ( f * 10f - 0.75f ) * 2f * Mathf.PI / 3f );

		Vector3 v = from + ( to - from ) * f;
		if( scale )
			transform.localScale = v;
		else
			transform.position = v;

		if( elapsed >= delay + time )
			Destroy( this );
	}
}
