/*
 * Drives the game through its debug screen and checks the helpers it rests on: singletons,
 * FindDeep, the view manager, DBBase conversions and touch detection. Tests begin from Play.Start
 * or Play.Empty, act through Play.Run commands such as tap and wait or step frames with
 * Engine.Step, and then read results back from scene objects found by name.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

// Debug mode, the test banner and the helpers that the game rests on.
public class DebugAndHelperTests {
	/// <summary>
	/// An empty subclass, so the singleton test works with a component type of its own.
	/// </summary>
	class Marker : ManualSingletonMono<Marker> {
	}

	/// <summary>
	/// Keeps the table that SetData hands down, so a test can see whether SetDataInsert was
	/// reached.
	/// </summary>
	class Row : DBBase {
		public IDictionary data;

		protected override void SetDataInsert(IDictionary data) {
			this.data = data;
		}
	}

	static GameSceneController Game { get { return SingletonMono<GameSceneController>.instance; } }

	[Fact]
	public void DebugModeTunesAMatchAndAPointReturnsToIt() {
		Play.Start();
		Play.Run("tap Debug");
		Assert.Equal(2, Application.loadedLevel);
		Play.Run("tap ball/1", "tap speed/2", "tap p_block_1/3", "tap p_block_1/3", "tap p_block_2/3", "tap e_block_1/4");
		Assert.Equal("ball : 3", Play.Get<UILabel>("Label").text);
		Assert.Equal("speed : 0.6", GameObject.Find("speed").transform.GetChild(0).GetComponent<UILabel>().text);
		Play.Run("tap Go");
		Assert.Equal(999, Game.stageData.id);
		Assert.Equal(3, Game.balls.Count);
		// After the taps above, the enemy's first row holds 5 blocks and both player rows hold
		// none, which matches the e_block_1 label read back after the match.
		Assert.Equal(new[] { 0, 0, 5 }, new[] { "PlayerRow1", "PlayerRow2", "EnemyRow1" }.Select(row => GameObject.Find(row).transform.childCount));
		Play.Run("tap Start");
		Assert.True(Play.Rally(false, () => Game.nowGameState == GameSceneController.GameState.Judge));
		Play.Run("tap Tap");
		// Level 2 is the screen that tapping Debug opened, so the match returns there with the
		// chosen settings kept.
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal("e_block_1 : 5", GameObject.Find("e_block_1").transform.GetChild(0).GetComponent<UILabel>().text);
		// The short wait runs frames after the Back tap, before the level and the top view are
		// checked.
		Play.Run("tap Back", "wait 0.1");
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(Play.Shown("TopView"));
	}

	[Fact]
	public void ADebugWinReleasesNothing() {
		Play.Start();
		Play.Run("tap Debug", "tap Go");
		// Records which of stages 1 to 121 are released before the win, so the whole set can be
		// compared afterwards.
		var released = Enumerable.Range(1, 121).Where(PPPlayerPrefs.GetStageRelease).ToArray();
		Game.SetGameState(GameSceneController.GameState.End, true);
		Assert.True(Play.Shown("Win"));
		Assert.Equal(released, Enumerable.Range(1, 121).Where(PPPlayerPrefs.GetStageRelease));
	}

	[Fact]
	public void TheTestScriptLoadsTheSampleBannerAtTheBottom() {
		Play.Start();
		new GameObject("Test").AddComponent<Test>();
		// One step gives the new Test script a frame to run before the banner list is read.
		Engine.Step();
		Assert.Contains("AdMob 320x50 ca-app-pub-3940256099942544/6300978111 at Bottom", AdScreen.OnScreen);
	}

	[Fact]
	public void FindDeepSeesInactiveChildrenOnlyWhenAsked() {
		Play.Start();
		var content = GameObject.Find("ViewContent");
		// FindDeep counts the object it starts from; Level05 and PopupView are found only when the
		// second argument is true, from the GameObject and the Transform alike.
		Assert.Same(content, content.FindDeep("ViewContent"));
		Assert.Null(content.FindDeep("Level05"));
		Assert.Equal("Level05", content.FindDeep("Level05", true).name);
		Assert.Null(content.transform.FindDeep("PopupView"));
		Assert.Equal("PopupView", content.transform.FindDeep("PopupView", true).name);
	}

	[Fact]
	public void SingletonsKeepTheFirstInstance() {
		Play.Empty();
		Assert.Same(Singleton<System.Text.StringBuilder>.instance, Singleton<System.Text.StringBuilder>.instance);
		var first = new GameObject("First").AddComponent<Marker>();
		var second = new GameObject("Second").AddComponent<Marker>();
		// Adding a second Marker does not replace the first instance.
		Assert.Same(first, Marker.instance);
		UnityEngine.Object.Destroy(second.gameObject);
		Engine.Step();
		Assert.Same(first, Marker.instance);
		UnityEngine.Object.Destroy(first.gameObject);
		Engine.Step();
		// The overloaded == counts a destroyed instance that is still referenced as null, where
		// Assert.Null would check the reference only.
		Assert.True(Marker.instance == null);
	}

	[Fact]
	public void ViewManagerGivesAControllerWithoutShowingItAndHidesAllViews() {
		Play.Start();
		var views = SingletonMono<ViewManager>.instance;
		Assert.IsType<PopUpViewController>(views.GetController(ViewIndex.PopupView));
		// GetController returns the controller without showing its view.
		Assert.False(Play.Shown("PopupView"));
		Play.Run("tap Howto");
		views.HideAllView();
		Assert.False(Play.Shown("TopView") || Play.Shown("HowtoView"));
		Assert.Empty(views.currentViews);
	}

	[Fact]
	public void DBBaseDropsNullDataAndConvertsNullToMinusOne() {
		Play.Empty();
		var row = new GameObject("Row").AddComponent<Row>();
		row.SetData(null);
		// Null data never reaches SetDataInsert.
		Assert.Null(row.data);
		var data = new Hashtable { { "id", "12" } };
		row.SetData(data);
		Assert.Same(data, row.data);
		Assert.Equal(12, row.ConvertInt(data["id"]));
		Assert.Equal(-1, row.ConvertInt(null));
		Assert.Equal(-1, row.ConvertShort(null));
		Assert.Equal(-1, row.ConvertFloat(null));
		Assert.Equal(2.5f, row.ConvertFloat("2.5"));
		// Only null maps to -1; text that cannot be parsed still throws.
		Assert.Throws<FormatException>(() => row.ConvertShort("x"));
	}

	[Fact]
	public void AScreenIsTouchedByATouchOrOnTheFrameOfAPress() {
		Play.Empty();
		var game = new GameObject("Game").AddComponent<GameSceneController>();
		Assert.False(game.IsTouchScreen());
		Input.touchCount = 1;
		Assert.True(game.IsTouchScreen());
		// touchCount is reset here, so the last check shows that a button press on its own counts
		// as a touch.
		Input.touchCount = 0;
		Input.pressedButton = 0;
		Assert.True(game.IsTouchScreen());
	}
}
