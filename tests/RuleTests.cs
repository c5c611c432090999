/*
 * Checks the edge rules through the same Play helpers: keeping the best score, the minimum speed,
 * a hole under an airborne figure, the ten-point ad threshold, when the rate pop-up may ask, and
 * the 640-pixel floor for lowering the resolution.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the game rests on.
/// </summary>
public class RuleTests : Play
{
	[Fact]
	public void HiScoreKeepsOnlyAScoreNotBelowTheBest()
	{
		NGSMainMenuLogic.SetHiScore( 5 );
		NGSMainMenuLogic.SetHiScore( 3 );
		Assert.Equal( 5, NGSMainMenuLogic.LoadHiScore() );
	}

	[Fact]
	public void WalkSpeedIsNeverBelowOne()
	{
		// Before any points the speed is exactly 1.
		Assert.Equal( 1f, ToGame().Speed() );
	}

	[Fact]
	public void HoleLeavesFigureInMidJumpAloneAndEndsRoundOnLanding()
	{
		LineWalk walk = ToGame();
		Run( 2.6f );
		Engine.Press();
		Run( 0.06f );
		// The hole is moved under the walker while the figure is still in the air from the press,
		// so the round ends only after it lands.
		walk.holes[0].transform.localPosition = walk.transform.localPosition;
		Run( 0.06f );
		Assert.True( walk.inPlay );
		Run( 0.4f );
		Assert.False( walk.inPlay );
	}

	[Fact]
	public void NoAdAfterARoundUnderTenPoints()
	{
		LineWalk walk = ToGame();
		Run( 2.6f );
		RunUntil( () => !walk.inPlay );
		Run( 2.1f );
		// Only the preloaded ad's line is printed.
		Assert.Equal( 1, Count( "Ad: " ) );
	}

	[Fact]
	public void GameOverAtLowScoreWithoutAdsAsksNoRatingAndShowsNoAd()
	{
		ToGame( false );
		Run( 2.6f );
		NGSGameLogic logic = Find<NGSGameLogic>();
		logic.loadADS = false;
		logic.SetScore( 1000 );
		logic.GameOver();
		Run( 2.1f );
		Assert.Null( MobileNativeRateUs.open );
		Assert.Equal( 1, Count( "Ad: " ) );
		Run( 1f );
		Assert.Equal( 2, Count( "Scene: Menu" ) );
	}

	[Fact]
	public void ShowInterstitialIsFalseWithNoAdLoaded()
	{
		Run( 0.02f );
		SPAdmobManager ads = SPAdmobManager.GetInstance();
		ads.DestroyInterstitial();
		Assert.False( ads.ShowInterstitial() );
	}

	[Fact]
	public void RatePopUpAsksAgainOnlyForAnotherVersionOrAnotherDay()
	{
		ToGame();
		SPRatePopUp rater = Find<SPRatePopUp>();
		// A refusal stored for "0.9" does not stop the asking under the stub's version "1.0".
		// After REMIND, asking again the same day gives no pop-up.
		PlayerPrefs.SetString( "DontRate", "0.9" );
		rater.RatePop();
		MobileNativeRateUs.open.Answer( MNDialogResult.REMIND );
		rater.RatePop();
		Assert.Null( MobileNativeRateUs.open );
		// Day % 28 + 1 is never today: day 5 gives 6, day 28 gives 1, day 31 gives 4.
		PlayerPrefs.SetInt( "RemindDate", DateTime.Today.Day % 28 + 1 );
		rater.RatePop();
		MobileNativeRateUs.open.Answer( MNDialogResult.DECLINED );
		rater.RatePop();
		Assert.Null( MobileNativeRateUs.open );
		Assert.Equal( 2, Count( "Like this game?" ) );
	}

	[Fact]
	public void ResolutionIsNoLongerLoweredUnder640Wide()
	{
		// At 630 pixels wide, even slow frames leave the width unchanged.
		Screen.SetResolution( 630, 354, true );
		Run( 2f, 0.05f );
		Assert.Equal( 630, Screen.currentResolution.width );
	}
}
