using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start: plays the engine player's part in a console. It loads Menu, runs frames in real time and
/// turns keys into taps and button presses.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Engine.Load( "Menu" );
		Stopwatch clock = Stopwatch.StartNew();
		double last = 0;
		while( true )
		{
			while( Console.KeyAvailable )
				if( !Key( Console.ReadKey( true ).Key ) )
					return;
			double now = clock.Elapsed.TotalSeconds;
			Engine.Frame( (float)( now - last ) );
			last = now;
			Thread.Sleep( 15 );
		}
	}

	/// <summary>
	/// Every key is a tap, as in the engine; some also press a button of the scene on screen.
	/// </summary>
	static bool Key( ConsoleKey key )
	{
		Engine.Press();
		NGSMainMenuLogic menu = UnityEngine.Object.FindObjectOfType<NGSMainMenuLogic>();
		NGSPauseButton pause = UnityEngine.Object.FindObjectOfType<NGSPauseButton>();
		bool paused = pause != null && pause.pauseMenu.gameObject.activeSelf;

		if( key == ConsoleKey.Escape )
			return false;
		if( key == ConsoleKey.Enter && menu != null )
			menu.NextScene();
		if( key == ConsoleKey.M && menu != null )
			menu.MoreGamesURL();
		if( key == ConsoleKey.P && pause != null )
			pause.OnButton();
		if( key == ConsoleKey.R && paused )
			UnityEngine.Object.FindObjectOfType<NGSNextScene>().NextScene();
		if( key == ConsoleKey.M && paused )
			pause.MenuScene();
		if( key == ConsoleKey.E && paused )
			UnityEngine.Object.FindObjectOfType<NGSGameLogic>().GameOver();
		if( key >= ConsoleKey.D1 && key <= ConsoleKey.D3 && MobileNativeRateUs.open != null )
			MobileNativeRateUs.open.Answer( (MNDialogResult)( key - ConsoleKey.D1 ) );
		return true;
	}
}
