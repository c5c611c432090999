/*
 * Builds the Menu and Game scenes and the walker prefab in code, and Register files each builder
 * with Engine under its name, so it has to run before any scene is loaded. Every object comes from
 * Add, which makes a named GameObject at its parent's local origin and returns the asked-for
 * component. The prefab builder is keyed by the same name that the Game scene passes to
 * Resources.Load. The prefab links walker, figure and holes to one another.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes and the prefab as the editor holds them: the script classes with their public fields set.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.scenes["Menu"] = Menu;
		Engine.scenes["Game"] = Game;
		Engine.prefabs["GamePlayPrefab"] = GamePlayPrefab;
	}

	public static void Menu()
	{
		Camera();

		SPAdmobManager ads = Add<SPAdmobManager>( "AdmobManager" );
		ads.AndroidInterstitialID = "interstitial-unit";
		ads.AndroidBannerID = "banner-unit";

		NGSMainMenuLogic menu = Add<NGSMainMenuLogic>( "MainMenu" );
		menu.gameObject.AddComponent<SPAdShowInterstitial>();
		menu.scoreLabel = Add<Text>( "ScoreLabel" );
		menu.titleImage = Add<Image>( "Title" );
		menu.titleImage.rectTransform.sizeDelta = new Vector2( 600f, 200f );
		menu.gameplaySceneName = "Game";
		menu.moreGamesAndroidURL = "market://search?q=pub:LineGames";
		menu.animateTitle = true;

		Add<LineColors>( "LineColors" );
		Particle();
	}

	public static void Game()
	{
		Camera();
		Add<LineColors>( "LineColors" );

		NGSGameLogic logic = Add<NGSGameLogic>( "GameLogic" );
		logic.scoreLabel = Add<Text>( "ScoreLabel" );
		logic.gameOverImage = Add<Image>( "GameOverImage" ).gameObject;
		logic.gameOverImage.transform.localScale = Vector3.zero;
		logic.gameOverImage.SetActive( false );
		logic.nextScene = "Menu";
		logic.loadADS = true;

		Add<SPRatePopUp>( "RatePopUp" ).androidAppURL = "market://details?id=com.linegames.line";

		NGSPauseButton pause = Add<NGSPauseButton>( "PauseButton" );
		pause.pauseMenu = new GameObject( "PauseMenu" ).transform;
		// The Restart object is a child of the pause menu's transform, so it sits under that
		// holder rather than at the root.
		Add<NGSNextScene>( "Restart", pause.pauseMenu ).nextScene = "Game";
		pause.disableOnPause = new[] { logic.scoreLabel.gameObject };
		pause.menuSceneName = "Menu";

		Particle();
		Object.Instantiate( Resources.Load( "GamePlayPrefab" ) );
	}

	/// <summary>
	/// The holder with the line from x -8 to 8, the walker at its left end with the figure, and three holes.
	/// </summary>
	public static GameObject GamePlayPrefab()
	{
		Transform holder = new GameObject( "GamePlayPrefab" ).transform;

		LineWalk walk = Add<LineWalk>( "Walker", holder );
		walk.left = Add<Transform>( "Left", holder );
		walk.right = Add<Transform>( "Right", holder );
		// The chained assignment puts the walker and the left end marker at the same point, x -8,
		// so the walker starts at the left end.
		walk.left.localPosition = walk.transform.localPosition = new Vector3( -8f, 0f, 0f );
		walk.right.localPosition = new Vector3( 8f, 0f, 0f );
		Sprite( "Line", holder, LineSpriteColor.colorType.midground );
		walk.sprite = Sprite( "WalkerSprite", walk.transform, LineSpriteColor.colorType.foreground ).transform;

		LineJump jump = Add<LineJump>( "Figure", walk.transform );
		jump.lineWalk = walk;
		jump.soundJump = new[] { new AudioClip( "jump" ) };
		jump.soundDeath = new AudioClip( "death" );
		jump.particles = jump.gameObject.AddComponent<ParticleSystem>();
		jump.gameObject.AddComponent<AudioSource>();
		jump.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
		walk.triangle = jump;

		walk.holes = new LineHole[3];
		for( int i = 0; i < 3; i++ )
		{
			LineHole hole = walk.holes[i] = Sprite( "Hole" + i, holder, LineSpriteColor.colorType.background ).gameObject.AddComponent<LineHole>();
			// For i = 0, 1 and 2 this puts the holes at x -5, 0 and 5.
			hole.transform.localPosition = new Vector3( -5f + 5f * i, 0f, 0f );
			// Width 2 means LineHole counts the walker as over a hole within 1 unit of its centre.
			// For example, a walker at x 0.9 is over the hole at 0, but one at x 1.1 is not.
			hole.transform.localScale = new Vector3( 2f, 1f, 1f );
			hole.lineWalk = walk;
		}
		return holder.gameObject;
	}

	static void Camera()
	{
		Camera cam = Add<Camera>( "Main Camera" );
		cam.orthographicSize = 5f;
		cam.gameObject.AddComponent<CameraVerticalAspect>();
	}

	static void Particle() => Add<ParticleSystem>( "LineParticle" ).gameObject.AddComponent<LineParticle>();

	static SpriteRenderer Sprite( string name, Transform parent, LineSpriteColor.colorType type )
	{
		SpriteRenderer sprite = Add<SpriteRenderer>( name, parent );
		sprite.gameObject.AddComponent<LineSpriteColor>().type = type;
		return sprite;
	}

	static T Add<T>( string name, Transform parent = null ) where T : Component
	{
		GameObject go = new GameObject( name );
		// The parent is set before the position, so the zero position is local to the parent, and
		// a null parent leaves the object at the root.
		go.transform.parent = parent;
		go.transform.localPosition = Vector3.zero;
		// A new GameObject already carries a Transform, so Add<Transform> returns that one instead
		// of adding another; other types fall through to AddComponent.
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}
}
