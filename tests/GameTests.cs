/*
 * Plays the game end to end through the helpers inherited from Play. Each test steps the game with
 * Run and presses through Engine.Press. It then checks component state, PlayerPrefs values and
 * counts of printed lines such as "Scene: ", "Sound: " and "Open: ", which the stub engine writes.
 * The stub runs every Start on the first frame, so PlayerPrefs set before that frame are what the
 * scripts read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each thing the game does, in the order a player meets them.
/// </summary>
public class GameTests : Play
{
	[Fact]
	public void MenuShowsRightAlignedScoresAndTiltsTitle()
	{
		// Both keys are written before the first frame, so the menu's Start reads them.
		PlayerPrefs.SetInt( "HiScore", 120 );
		PlayerPrefs.SetInt( "LastScore", 7 );
		Run( 0.02f );
		NGSMainMenuLogic menu = Find<NGSMainMenuLogic>();
		// Both lines are 12 characters wide: the 7 is padded with spaces to sit under the 0 of
		// 120.
		Assert.Equal( "HiScore: 120\nScore:     7", menu.scoreLabel.text );
		// The two runs add up to π seconds of game time, at which the title's z angle must lie
		// just under 3.
		Run( (float)Math.PI - 0.02f );
		Assert.InRange( menu.titleImage.transform.localEulerAngles.z, 2.9f, 3f );
	}

	[Fact]
	public void PlayLoadsGame()
	{
		ToGame();
		Assert.Equal( 1, Count( "Scene: Game" ) );
		Assert.NotNull( Find<NGSGameLogic>() );
	}

	[Fact]
	public void SavedInGameGoesStraightOnToGame()
	{
		// A saved InGame flag makes the first frame go straight on to the game without a press.
		PlayerPrefs.SetString( "InGame", "1" );
		Run( 0.02f );
		Assert.NotNull( Find<NGSGameLogic>() );
	}

	[Fact]
	public void MoreGamesOpensItsAddress()
	{
		Run( 0.02f );
		Find<NGSMainMenuLogic>().MoreGamesURL();
		Assert.Equal( 1, Count( "Open: market://search?q=pub:LineGames" ) );
	}

	[Fact]
	public void RoundIntroZoomsInAndPlayStartsFromZero()
	{
		LineWalk walk = ToGame();
		Transform holder = walk.transform.parent;
		Run( 0.02f );
		// In the intro's first frame the holder is 30 times larger and sits low.
		Assert.Equal( 30f, holder.localScale.x );
		Assert.Equal( -60f, holder.position.y );
		// A score set during the intro is cleared when play begins, between 2.4 and 2.6 seconds
		// in.
		Find<NGSGameLogic>().SetScore( 5 );
		Run( 2.4f );
		Assert.False( walk.inPlay );
		Run( 0.2f );
		Assert.True( walk.inPlay );
		Assert.Equal( 0, Find<NGSGameLogic>().GetScore() );
		Run( 0.5f );
		// Half a second into play the holder has settled at scale 1 and y -3.
		Assert.Equal( 1f, holder.localScale.x, 0.01 );
		Assert.Equal( -3f, holder.position.y, 0.01 );
	}

	[Theory]
	[InlineData( false )]
	[InlineData( true )]
	public void WalkerSweepsAndEachBounceScoresAndMovesHoles( bool holesInDecreasingX )
	{
		LineWalk walk = ToGame( false );
		// Reversing the hole array checks that the recorded layouts do not depend on the holes'
		// order in it.
		if( holesInDecreasingX )
			Array.Reverse( walk.holes );
		NGSGameLogic logic = Find<NGSGameLogic>();
		Run( 2.6f );
		List<string> setups = new List<string>();
		float endStep = 0f, midStep = 100f, speedAtFirst = 0f;
		for( int i = 0; i < 1000 && logic.GetScore() < 5; i++ )
		{
			int score = logic.GetScore();
			float x = walk.transform.localPosition.x;
			Run( 0.02f );
			float step = walk.transform.localPosition.x - x;
			// The ends are |x| > 7.5 and the middle is |x| < 1. End steps count only after the
			// first bounce, so the opening run toward an end is left out.
			if( Math.Abs( x ) > 7.5f && score > 0 )
				endStep = Math.Max( endStep, Math.Abs( step ) );
			if( Math.Abs( x ) < 1f )
			{
				midStep = Math.Min( midStep, Math.Abs( step ) );
				// The sprite's tilt must lean in the direction of travel.
				Assert.Equal( Math.Sign( step ), Math.Sign( walk.sprite.localEulerAngles.z ) );
			}
			if( logic.GetScore() > score )
				setups.Add( string.Join( " ", walk.holes.Select( h => h.transform.localPosition.x.ToString( "0.#" ) ) ) );
			if( score == 0 && logic.GetScore() == 1 )
				speedAtFirst = walk.Speed();
		}
		// One layout is recorded per point from 1 to 5, each hole x formatted with "0.#", and the
		// fifth layout repeats the first.
		Assert.Equal( new[] { "0 0 0", "-3 3 3", "-4.5 0 4.5", "-3 3 3", "0 0 0" }, setups );
		// Near the ends the walker moves less than half as far per frame as in the middle.
		Assert.True( endStep < midStep / 2f );
		Assert.True( walk.Speed() > speedAtFirst );
	}

	[Fact]
	public void TapJumpsAndMidAirTapJumpsAgainOnLanding()
	{
		LineJump figure = ToGame( false ).triangle;
		Run( 2.8f );
		// Particles are emitted while the figure runs on the line, and they stop once it jumps.
		Assert.True( figure.particles.emissionRate > 0f );
		Engine.Press();
		Run( 0.1f );
		Assert.True( figure.transform.localPosition.y > 0.3f );
		Assert.Equal( 0f, figure.particles.emissionRate );
		Assert.Equal( 1, Count( "Sound: jump" ) );
		// A press in mid-air is kept and gives a second jump, with its sound, once the figure
		// lands within the next 0.4 seconds.
		Engine.Press();
		Run( 0.4f );
		Assert.Equal( 2, Count( "Sound: jump" ) );
	}

	[Fact]
	public void HoleThrowsFigureOffShowsAdAndStartsFreshRound()
	{
		LineWalk walk = ToGame();
		NGSGameLogic logic = Find<NGSGameLogic>();
		Run( 2.6f );
		// Ten points is enough for an ad after the round; RuleTests shows that a round under ten
		// gives none.
		logic.SetScore( 10 );
		RunUntil( () => !walk.inPlay );
		Rigidbody2D body = walk.triangle.GetComponent<Rigidbody2D>();
		Assert.False( body.isKinematic );
		Assert.True( body.velocity.x > 0f );
		Assert.Equal( -10f, body.velocity.y );
		Assert.Equal( 1, Count( "Sound: death" ) );
		Run( 1.9f );
		// The first "Ad: " line is the interstitial preloaded at start-up. The second appears
		// between 1.9 and 2.1 seconds after the fall, while the holder zooms out.
		Assert.Equal( 1, Count( "Ad: " ) );
		Run( 0.2f );
		Assert.Equal( 2, Count( "Ad: " ) );
		Assert.True( walk.transform.parent.localScale.x < 1f );
		Run( 2f );
		// The old walker has been destroyed, so it equals null through the stub's operator, and
		// the new round has built a fresh one.
		Assert.True( walk == null );
		Assert.NotNull( Find<LineWalk>() );
		Assert.Equal( 0, logic.GetScore() );
	}

	[Fact]
	public void ScoreLabelAndHiScoreSurviveRestart()
	{
		ToGame( false );
		Run( 2.6f );
		NGSGameLogic logic = Find<NGSGameLogic>();
		logic.AddScore();
		logic.AddScore();
		// SetScore lowers the score to 1 but leaves the best of 2 in the label.
		logic.SetScore( 1 );
		Assert.Equal( "HiScore: 2 Score: 1", logic.scoreLabel.text );
		// Reset followed by loading Menu acts as a fresh launch. The best score still comes back
		// because PlayerPrefs lives in a file that Reset does not touch.
		Engine.Reset();
		Engine.Load( "Menu" );
		Run( 0.02f );
		Assert.StartsWith( "HiScore: 2\n", Find<NGSMainMenuLogic>().scoreLabel.text );
	}

	[Fact]
	public void GameOverShowsImageRatePopUpAdThenMenu()
	{
		ToGame( false );
		Run( 2.6f );
		NGSGameLogic logic = Find<NGSGameLogic>();
		logic.SetScore( 1001 );
		PlayerPrefs.SetString( "InGame", "1" );
		logic.GameOver();
		Assert.True( logic.gameOverImage.activeSelf );
		// At 1001 points the game over asks for a rating, answered here with REMIND.
		MobileNativeRateUs.open.Answer( MNDialogResult.REMIND );
		Run( 1f );
		Assert.True( logic.gameOverImage.transform.localScale.x > 0.5f );
		Run( 1.1f );
		Assert.Equal( 2, Count( "Ad: " ) );
		Run( 1f );
		// The first Menu line comes from start-up; the second is this game over's return.
		Assert.Equal( 2, Count( "Scene: Menu" ) );
		// The saved last score may be a few points above 1001, but it must also become the best.
		Assert.InRange( PlayerPrefs.GetInt( "LastScore" ), 1001, 1010 );
		Assert.Equal( PlayerPrefs.GetInt( "LastScore" ), PlayerPrefs.GetInt( "HiScore" ) );
		Assert.False( PlayerPrefs.HasKey( "InGame" ) );
		Run( 0.02f );
		Assert.NotNull( Find<NGSMainMenuLogic>() );
	}

	[Fact]
	public void PauseButtonTogglesMenuAndHidesLabelAndGoesToMenu()
	{
		ToGame();
		Run( 0.02f );
		NGSPauseButton pause = Find<NGSPauseButton>();
		Assert.False( pause.pauseMenu.gameObject.activeSelf );
		pause.OnButton();
		Assert.True( pause.pauseMenu.gameObject.activeSelf );
		// The first object in disableOnPause is hidden while the pause menu shows and shown again
		// after.
		Assert.False( pause.disableOnPause[0].activeSelf );
		pause.OnButton();
		Assert.False( pause.pauseMenu.gameObject.activeSelf );
		Assert.True( pause.disableOnPause[0].activeSelf );
		pause.MenuScene();
		Run( 0.02f );
		Assert.Equal( 2, Count( "Scene: Menu" ) );
	}

	[Fact]
	public void NextSceneLoadsItsScene()
	{
		ToGame();
		Run( 0.02f );
		Find<NGSPauseButton>().OnButton();
		Find<NGSNextScene>().NextScene();
		Run( 0.02f );
		Assert.Equal( 2, Count( "Scene: Game" ) );
	}

	[Fact]
	public void CameraKeepsWidthAndLowersResolutionWhenSlow()
	{
		Screen.SetResolution( 1024, 768, true );
		Run( 0.02f );
		Assert.Equal( 6.67f, Find<Camera>().orthographicSize, 0.01 );
		// One second of 0.05-second frames counts as slow, and the width drops from 1024 to 972.
		Run( 1f, 0.05f );
		Assert.Equal( 972, Screen.currentResolution.width );
	}

	[Fact]
	public void SpritesTakeThemeColoursAndParticleOrbitsInMidColour()
	{
		LineWalk walk = ToGame();
		Run( 1f );
		LineColors colors = LineColors.instance;
		Assert.Equal( colors.backgroundColor, walk.holes[0].GetComponent<SpriteRenderer>().color );
		Assert.Equal( colors.foregroundColor, walk.sprite.GetComponent<SpriteRenderer>().color );
		LineParticle particle = Find<LineParticle>();
		Assert.Equal( colors.midColor, particle.GetComponent<ParticleSystem>().startColor );
		// After one second the particle's orbit angle has reached 10.
		Assert.Equal( 10f, particle.angle, 0.01 );
	}

	[Fact]
	public void OneAdManagerLivesAcrossScenesWithAnAdPreloaded()
	{
		Run( 0.02f );
		SPAdmobManager ads = SPAdmobManager.GetInstance();
		Assert.Equal( 1, Count( "Ad: interstitial-unit" ) );
		Assert.True( ads.ShowInterstitial() );
		ads.LoadBanner();
		// A second LoadBanner prints no second banner line.
		ads.LoadBanner();
		Assert.Equal( 1, Count( "Banner: banner-unit at Top" ) );
		ToGame();
		Find<NGSGameLogic>().ReturnToMenu();
		Run( 0.02f );
		// Hiding the kept manager makes it invisible to the stub's search of active objects, so
		// Find returns the second manager that the menu scene built. One frame later that copy has
		// been destroyed and reads as null, and GetInstance still gives the first manager.
		ads.gameObject.SetActive( false );
		SPAdmobManager copy = Find<SPAdmobManager>();
		ads.gameObject.SetActive( true );
		Run( 0.02f );
		Assert.Same( ads, SPAdmobManager.GetInstance() );
		Assert.True( ads != null );
		Assert.True( copy == null );
		Assert.False( copy.ShowInterstitial() );
	}

	[Fact]
	public void RatePopUpHoldsGameTimeAndRatingIsRemembered()
	{
		LineWalk walk = ToGame( false );
		Run( 3f );
		SPRatePopUp rater = Find<SPRatePopUp>();
		rater.RatePop();
		// While the pop-up is open the walker stands still. RATED opens the store page and lets
		// time run again, and a later call does not ask again.
		float x = walk.transform.localPosition.x;
		Run( 1f );
		Assert.Equal( x, walk.transform.localPosition.x );
		MobileNativeRateUs.open.Answer( MNDialogResult.RATED );
		Assert.Equal( 1, Count( "Open: market://details?id=com.linegames.line" ) );
		Run( 0.1f );
		Assert.NotEqual( x, walk.transform.localPosition.x );
		rater.RatePop();
		Assert.Equal( 1, Count( "Like this game?" ) );
	}
}
