using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// A fresh start of the player for each test: a prefs file of its own, the console read, Menu loaded.
/// </summary>
public abstract class Play : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();
	readonly string prefs = Path.Combine( Path.GetTempPath(), "line-test-prefs" );

	protected Play()
	{
		Environment.SetEnvironmentVariable( "LINE_PREFS", prefs );
		File.Delete( prefs );
		Console.SetOut( output );
		MobileNativeRateUs.open = null;
		Scenes.Register();
		Engine.Reset();
		Engine.Load( "Menu" );
	}

	public void Dispose()
	{
		Console.SetOut( console );
		File.Delete( prefs );
	}

	protected int Count( string text ) => output.ToString().Split( text ).Length - 1;

	protected static void Run( float seconds, float dt = 0.02f )
	{
		for( int i = 0; i < Math.Round( seconds / dt ); i++ )
			Engine.Frame( dt );
	}

	protected static void RunUntil( Func<bool> done )
	{
		for( int i = 0; i < 500 && !done(); i++ )
			Engine.Frame( 0.02f );
	}

	protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

	/// <summary>
	/// Plays on from the menu into the Game scene, which starts on the next frame. Without holes the
	/// walker can't fall.
	/// </summary>
	protected static LineWalk ToGame( bool holes = true )
	{
		Run( 0.02f );
		Find<NGSMainMenuLogic>().NextScene();
		Run( 0.02f );
		LineWalk walk = Find<LineWalk>();
		foreach( LineHole hole in walk.holes )
			hole.gameObject.SetActive( holes );
		return walk;
	}
}
