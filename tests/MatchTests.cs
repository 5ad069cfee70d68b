/*
 * Drives whole matches in scene 1 through the host by tapping and moving the pointer, then reads
 * the results off the GameSceneController and User singletons and off UI objects found by name.
 * StartAt releases a stage in the saved prefs and opens it from the menu, so each test begins on
 * that stage. Stage 4 skips the how-to, so most tests use it to land straight in Ready. Play.Rally
 * and Play.Match play points by steering the pad toward or away from the ball.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// A match in scene 1: its start, the rally, points, the result and the retry.
public class MatchTests {
	/// <summary>
	/// Looked up on every use rather than cached, so each read finds the instance current at that
	/// moment.
	/// </summary>
	static GameSceneController Game { get { return SingletonMono<GameSceneController>.instance; } }
	static User User { get { return SingletonMono<User>.instance; } }
	/// <summary>
	/// Only the first ball; the tests that use it start from a fresh stage with a single ball.
	/// </summary>
	static Rigidbody Ball { get { return Game.balls[0].GetComponent<Rigidbody>(); } }

	static void StartAt(int level) {
		Play.Start();
		// The stage must be released before its level cell takes a tap; the cell name pads the
		// number to two digits, so 4 gives Level04.
		PPPlayerPrefs.SetStageRelease(level);
		Play.Run("tap Start", "tap EASY", "tap Level" + level.ToString("00"));
	}

	static bool IsIn(GameSceneController.GameState state) {
		return Game.nowGameState == state;
	}

	[Fact]
	public void AMatchStartsFromItsStageRowWithTheHowtoOnTheFirstStages() {
		StartAt(1);
		Assert.Equal(1, Game.stageData.id);
		Assert.Equal("EASY", Play.Get<UILabel>("Difficulty").text);
		Assert.Equal("1", Play.Get<UILabel>("Level").text);
		Assert.Equal(100, Game.playerPad.GetComponent<UISprite>().width);
		Assert.Equal(150, Game.GetComponentsInChildren<GameStateViewPlay>(true)[0].EnemyRackert.GetComponent<UISprite>().width);
		// Stage 1 puts 2 and 1 blocks in the player's rows and 10 and 5 in the enemy's.
		Assert.Equal(new[] { 2, 1, 10, 5 }, new[] { "PlayerRow1", "PlayerRow2", "EnemyRow1", "EnemyRow2" }.Select(row => GameObject.Find(row).transform.childCount));
		Assert.True(Play.Shown("Howto"));
		// The how-to comes first on stage 1; only closing it reaches Ready with the hint.
		Play.Run("tap Close");
		Assert.True(IsIn(GameSceneController.GameState.Ready));
		Assert.Single(Game.balls);
		Assert.True(Play.Shown("Hint"));
		Play.Run("tap Start");
		Assert.True(IsIn(GameSceneController.GameState.Play));
	}

	[Fact]
	public void LaterStagesGoStraightToReadyWithoutTheHowto() {
		StartAt(4);
		Assert.Equal(4, Game.stageData.id);
		Assert.True(IsIn(GameSceneController.GameState.Ready));
		Assert.False(Play.Shown("Howto") || Play.Shown("Hint"));
	}

	[Fact]
	public void TheBallIsServedAndACenterHitSendsItBackFasterAndASwipeCurvesIt() {
		StartAt(4);
		Play.Run("wait 1");
		// Before the serve the ball rests at the court origin; after Start it heads toward the
		// player at -0.5 in y.
		Assert.Equal(Vector3.zero, Ball.transform.localPosition);
		Play.Run(Play.PointerAt(0), "tap Start");
		Assert.Equal(-0.5f, Ball.velocity.y);
		Assert.True(Play.Until(() => Ball.velocity.y > 0, 2));
		// A return off the pad's center comes back at 0.75, faster than the serve and than the 0.5
		// a block sends back.
		Assert.Equal(0.75f, Ball.velocity.y, 3);
		Assert.True(Play.Shown("HitEffect(Clone)"));
		// Moving the pointer to 250 right after the hit is the swipe; 0.12 s lets the pad get
		// there and the curve register.
		Play.Run(Play.PointerAt(250), "wait 0.12");
		Assert.Equal(250, Game.playerPad.transform.localPosition.x, 0);
		Assert.Equal("Super Curve！", Play.Get<UILabel>("CurveLabel").text);
		Assert.True(Ball.velocity.x < 0);
	}

	[Fact]
	public void ASwipeOfOverAHundredCurvesAndOfOverTwoHundredTwentySuperCurves() {
		// 90, 150 and 250 sit below, between and above the two thresholds of 100 and 220.
		foreach (var swipe in new[] { 90, 150, 250 }) {
			StartAt(4);
			Play.Run(Play.PointerAt(0), "tap Start");
			Play.Until(() => Ball.velocity.y > 0, 2);
			Play.Run(Play.PointerAt(swipe), "wait 0.12");
			var curve = (Vector3)Play.Field(Ball.GetComponent<global::Ball>(), "_curveVector");
			// Past 100 the curve's x is minus the swipe over 100, so 150 gives -1.5 and 250 gives
			// -2.5, while 90 gives 0.
			Assert.Equal(swipe > 100 ? -swipe / 100f : 0, curve.x, 1);
			Assert.Equal(swipe > 220 ? "Super Curve！" : swipe > 100 ? "Curve！" : "", ((UILabel)Play.Field(Game, "curveLabel")).text);
		}
	}

	[Fact]
	public void BlocksSendTheBallBackAndVanishAndWallsMirrorIt() {
		StartAt(4);
		// With the pad parked at -300 the serve misses it and hits the player's own blocks, which
		// return it at 0.5 and are removed.
		Play.Run(Play.PointerAt(-300), "tap Start");
		Assert.True(Play.Until(() => Ball.velocity.y > 0, 3));
		Assert.Equal(0.5f, Ball.velocity.y);
		Play.Run("wait 0.12");
		Assert.Equal(0, GameObject.Find("PlayerRow1").transform.childCount);
		// Set at x 290 moving right, the ball meets the side wall within 0.1 s and its x velocity
		// flips from 1 to -1.
		Ball.transform.localPosition = new Vector3(290, 0, 0);
		Ball.velocity = new Vector3(1, 0.5f, 0);
		Play.Run("wait 0.1");
		Assert.Equal(-1, Ball.velocity.x);
	}

	[Fact]
	public void TheEnemyChasesABallWithinItsReachElseGoesHome() {
		StartAt(4);
		Play.Run("tap Start");
		var enemy = Game.GetComponentsInChildren<GameStateViewPlay>(true)[0].EnemyRackert.transform;
		// A high speed and quick reflexes make the chase visible after a single Step.
		Game.stageData.e_speed = 10;
		Game.stageData.enemy_reflexes = 0.5f;
		Ball.transform.localPosition = new Vector3(200, 100, 0);
		Engine.Step();
		Assert.True(enemy.localPosition.x > 5);
		// With the enemy at y 305 and the ball back at -250 it moves home instead, reaching x 90
		// after one step from 100.
		enemy.localPosition = new Vector3(100, 305, 0);
		Ball.transform.localPosition = new Vector3(200, -250, 0);
		Engine.Step();
		Assert.Equal(90, enemy.localPosition.x, 0);
	}

	[Fact]
	public void APointGoesToTheSideThatScoredAndTwoEndTheMatch() {
		StartAt(4);
		Play.Run("tap Start");
		// Rally(false) keeps the pad away from the ball so the enemy scores; the point lights the
		// enemy's first star and plays se_3.
		Assert.True(Play.Rally(false, () => IsIn(GameSceneController.GameState.Judge)));
		Assert.Equal(1, User.point_enemy);
		Assert.True(Play.Shown("EnemyPoint") && !Play.Shown("PlayerPoint"));
		Assert.Equal("star_on", Play.Get<UISprite>("EnemyStar1").spriteName);
		Assert.Equal("se_3", SingletonMono<SoundManager>.instance.sePlay.clip.name);
		Play.Run("tap Tap");
		Assert.True(IsIn(GameSceneController.GameState.Ready));
		Play.Run("tap Start");
		// Rally(true) follows the ball and swings aside after each return, so the player scores
		// and the first of the two result stars lights.
		Assert.True(Play.Rally(true, () => IsIn(GameSceneController.GameState.Judge)));
		Assert.Equal(1, User.point_player);
		Assert.True(Play.Shown("PlayerPoint"));
		Assert.Equal(new[] { "star_on", "star_off" }, new[] { "Star1", "Star2" }.Select(star => Play.Get<UISprite>(star).spriteName));
		Assert.Equal("star_on", Play.Get<UISprite>("PlayerStar1").spriteName);
		Play.Run("tap Tap", "tap Start");
		// A second enemy point makes it 2 to 1; the Tap after Judge then ends the match on the
		// Lose view.
		Assert.True(Play.Rally(false, () => IsIn(GameSceneController.GameState.Judge)));
		Play.Run("tap Tap");
		Assert.True(IsIn(GameSceneController.GameState.End));
		Assert.True(Play.Shown("Lose"));
	}

	[Fact]
	public void TheRectangleShowsBetweenRoundsOnEveryFifthCall() {
		StartAt(4);
		// RectAngle counts between-round calls: from 3 it moves to 4 with no rectangle, and from 5
		// the next call shows one and wraps the count to 1.
		PlayerPrefs.SetInt("RectAngle", 3);
		Play.Run("tap Start");
		Play.Rally(false, () => IsIn(GameSceneController.GameState.Judge));
		Assert.Equal(4, PlayerPrefs.GetInt("RectAngle"));
		Assert.DoesNotContain(AdScreen.OnScreen, ad => ad.Contains("RECTANGLE1") || ad.Contains("ADG rectangle"));
		PlayerPrefs.SetInt("RectAngle", 5);
		Play.Run("tap Tap", "tap Start");
		Play.Rally(true, () => IsIn(GameSceneController.GameState.Judge));
		Play.Run("wait 0.2");
		Assert.Equal(1, PlayerPrefs.GetInt("RectAngle"));
		Assert.Contains(AdScreen.OnScreen, ad => ad.Contains("RECTANGLE1") || ad.Contains("ADG rectangle"));
		Assert.True(Play.Shown("AdTapScreen"));
	}

	[Fact]
	public void AWinSavesTheClearReleasesTheNextStageAndLocksTheButtonsForFiveSeconds() {
		StartAt(4);
		Play.Run("tap Start");
		// Play.Match taps through every Judge and Ready until the state reaches End.
		Assert.True(Play.Match(true));
		Assert.True(Play.Shown("Win") && Play.Shown("WaitWall"));
		Assert.True(PPPlayerPrefs.GetStageClear(4) && PPPlayerPrefs.GetStageRelease(5));
		Assert.Contains(AdScreen.OnScreen, ad => ad.Contains("interstitial"));
		Assert.Contains(AdScreen.OnScreen, ad => ad.Contains("RECTANGLE2"));
		// The first tap only dismisses the interstitial, as the printed line shows, so Next does
		// not act yet.
		Assert.Contains("closes the full-screen ad", Play.Run("tap Next"));
		Play.Run("wait 2.5");
		// At 2.5 s the slider reads half of the five-second lock; 2.6 s more takes the WaitWall
		// away and Next works.
		Assert.Equal(0.5f, Play.Get<UISlider>("Slider").value, 1);
		Assert.Equal("se_7", SingletonMono<SoundManager>.instance.sePlay.clip.name);
		Assert.Contains("disabled", Play.Run("tap Top"));
		Assert.Contains("disabled", Play.Run("tap Next"));
		Play.Run("wait 2.6");
		Assert.False(Play.Shown("WaitWall"));
		Play.Run("tap Next");
		Assert.Equal(5, Game.stageData.id);
	}

	[Fact]
	public void ALossOffersARetryOfTheSameStageAndTopGoesBackToTheMenu() {
		StartAt(4);
		Play.Run("tap Start");
		Assert.True(Play.Match(false));
		// After a loss Next carries the retry sprite and reloads the same stage.
		Assert.Equal("btn_retry", Play.Get<UIButton>("Next").normalSprite);
		Assert.False(PPPlayerPrefs.GetStageClear(4) || PPPlayerPrefs.GetStageRelease(5));
		Assert.Contains("closes the full-screen ad", Play.Run("tap Share"));
		// Level 1 is the first uncleared stage, since nothing has been cleared in this fresh prefs
		// folder.
		Assert.Contains("Share: Level 1" + Config.SNS_MESSAGE, Play.Run("tap EndView/Share"));
		Play.Run("tap Next");
		Assert.Equal(4, Game.stageData.id);
		// The retry starts the stage over, so the enemy's star is off again.
		Assert.Equal("star_off", Play.Get<UISprite>("EnemyStar1").spriteName);
		Play.Run("tap Start");
		Play.Match(false);
		Play.Run("tap Share", "tap Top", "wait 0.1");
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(Play.Shown("TopView"));
	}

	[Fact]
	public void NextMovesToTheNextTierAfterItsLastStageAndStaysAtTheLastStageOfGod() {
		StartAt(4);
		// Stage 20 is the last of EASY; forcing End with true releases 21, and Next after the lock
		// moves to NOMAL stage 21.
		User.stage_number = 20;
		Game.SetGameState(GameSceneController.GameState.End, true);
		Assert.True(PPPlayerPrefs.GetStageRelease(21));
		// The 5.1 s wait outlasts the five-second button lock so the second Next goes through.
		Play.Run("tap Next", "wait 5.1", "tap Next");
		Assert.Equal(Config.Difficulty.NOMAL, User.difficulty);
		Assert.Equal(21, Game.stageData.id);
		User.difficulty = Config.Difficulty.GOD;
		User.stage_number = 20;
		Game.SetGameState(GameSceneController.GameState.End, true);
		// GOD ends at stage 120, so nothing is released beyond it and Next stays on 120.
		Assert.False(PPPlayerPrefs.GetStageRelease(121));
		Play.Run("tap Next", "wait 5.1", "tap Next");
		Assert.Equal(120, Game.stageData.id);
	}

	[Fact]
	public void AWinReleasesTheNextTierOnceFifteenStagesOfTheTierBeforeAreOpen() {
		StartAt(4);
		var end = Game.GetComponentsInChildren<GameStateViewEnd>(true)[0];
		// Opens stages 41 to 54, fourteen of HARD's twenty, so a single NextLevelRelease from
		// stage 14 of the tier is needed to reach fifteen.
		for (int id = 41; id < 55; id++) {
			PPPlayerPrefs.SetStageRelease(id);
		}
		User.difficulty = Config.Difficulty.HARD;
		User.stage_number = 14;
		end.NextLevelRelease();
		// The first call releases only 55, bringing HARD to fifteen open; the second call then
		// releases 61, the first of the next tier.
		Assert.True(PPPlayerPrefs.GetStageRelease(55));
		Assert.False(PPPlayerPrefs.GetStageRelease(61));
		end.NextLevelRelease();
		Assert.True(PPPlayerPrefs.GetStageRelease(61));
	}

	[Fact]
	public void RetryShowsTheInterstitialThenTheRectangleAndTheTapScreenClosesIt() {
		StartAt(4);
		PlayerPrefs.SetInt("RectAngle", 5);
		// Retrying after 0.5 s of play returns to Ready with the ball at the origin and shows the
		// interstitial; with RectAngle at 5 the rectangle follows 0.8 s later.
		Play.Run("tap Start", "wait 0.5", "tap Retry");
		Assert.True(IsIn(GameSceneController.GameState.Ready));
		Assert.Equal(Vector3.zero, Ball.transform.localPosition);
		Assert.Contains(AdScreen.OnScreen, ad => ad.Contains("interstitial"));
		Play.Run("wait 0.8");
		Assert.Contains(AdScreen.OnScreen, ad => ad.Contains("RECTANGLE1") || ad.Contains("ADG rectangle"));
		// Two taps on the tap screen take both it and the rectangle away.
		Play.Run("tap AdTapScreen", "tap AdTapScreen");
		Assert.False(Play.Shown("AdTapScreen"));
		Assert.DoesNotContain(AdScreen.OnScreen, ad => ad.Contains("RECTANGLE1") || ad.Contains("ADG rectangle"));
		// The closed interstitial is spent: a new one shows on the next retry.
		Play.Run("tap Start", "tap Retry");
		Assert.Contains(AdScreen.OnScreen, ad => ad.Contains("interstitial"));
	}
}
