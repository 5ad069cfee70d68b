/*
 * Builds the three scenes in code, one builder per scene, and Host registers them in index order.
 * Engine runs a builder with its building flag set, so no Awake or OnEnable runs until the whole
 * builder returns; the wiring order inside a builder therefore does not matter. The helpers at the
 * end create named child objects with UI components and buttons. Set writes fields by reflection,
 * private ones included. Ball, block, pad and atlas objects go through Engine.Prefab, so they stay
 * out of the scene until cloned.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The three scenes, built in code with just the objects that the scripts look up, are wired to
/// or collide with. Sprites and clips are blank: names only.
/// </summary>
public static class Scenes {
	// Scene 0: the menus.
	public static void Boot() {
		var pool = Obj("DontLoadDestroyPool", null);
		pool.AddComponent<DontLoadDestroyPool>();
		Obj("User", pool).AddComponent<User>();
		Obj("DebugModeController", pool).AddComponent<DebugModeController>();
		var sound = Obj("SoundManager", pool).AddComponent<SoundManager>();
		// Each of the three channels gets its own AudioSource on the manager's object. Host's
		// `show` reports the BGM from bgmPlay.
		sound.bgmPlay = sound.gameObject.AddComponent<AudioSource>();
		sound.sePlay = sound.gameObject.AddComponent<AudioSource>();
		sound.seballPlay = sound.gameObject.AddComponent<AudioSource>();
		// One BGM clip and nine SE clips, named by index (bgm_0, se_0 to se_8), so the valid SE
		// indexes are 0 to 8.
		sound.bgmClipArray = new List<AudioClip> { new AudioClip { name = "bgm_0" } };
		sound.seClipArray = Enumerable.Range(0, 9).Select(i => new AudioClip { name = "se_" + i }).ToList();
		Obj("AdManager", pool).AddComponent<AdManager>();
		Obj("AdMobManager", pool).AddComponent<AdMobManager>();
		Obj("PPPlayerPrefs", null).AddComponent<PPPlayerPrefs>();
		Obj("Adbrix", null).AddComponent<Adbrix>();
		Obj("ViewManager", null).AddComponent<ViewManager>();
		Obj("RootSceneController", null).AddComponent<RootSceneController>();
		var content = Obj("ViewContent", null);
		// The tag lets code that searches by tag find the parent of all the menu views.
		content.tag = "ViewContent";

		// View leaves each view inactive, so every menu starts hidden and its scripts wake only
		// once something activates it.
		var top = View<TopViewController>(content, "TopView");
		Button(top.gameObject, "Start", "btn_start", top.OnStartButtonHandler);
		Button(top.gameObject, "Howto", "btn_howto", top.OnHowtoButtonHandler);
		Button(top.gameObject, "Share", "btn_share", top.OnShareButtonHandler);
		top.btnSound = Button(top.gameObject, "Sound", "btn_sound_on", top.OnSoundButtonHandler);
		Button(top.gameObject, "Debug", "btn_debug", top.OnDebugButtonHandler);

		var stages = View<StageSelectViewController>(content, "StageSelectView");
		for (var difficulty = Config.Difficulty.EASY; difficulty < Config.Difficulty.COUNT; difficulty++) {
			// A for-loop variable is one variable shared by all closures, so the copy gives each
			// button's lambda its own difficulty.
			var selected = difficulty;
			var cell = Obj(difficulty.ToString(), stages.gameObject).AddComponent<GameStageCellView>();
			cell.difficulty = difficulty;
			// With a null name the button sits on the cell itself, so it is tapped by the cell's
			// name, e.g. "tap StageSelectView/EASY".
			cell.button = Button(cell.gameObject, null, "btn_stage_select_on", () => stages.OnSelectButtonHandler(selected));
			cell.levelLabel = Label(cell.gameObject, "Label", difficulty.ToString());
			cell.lockObject = Sprite(cell.gameObject, "Lock", "icon_lock").gameObject;
		}
		Button(stages.gameObject, "Back", "btn_back", stages.OnBAckButtonHandler);
		Button(stages.gameObject, "App", "btn_app", stages.OnAppButtonHandler);

		var levels = View<LevelSelectController>(content, "LevelSelectView");
		for (int level = 1; level <= Config.DIFFICULTY_STAGE_COUNT; level++) {
			int selected = level;
			// The "00" format pads the number to two digits: level 7 is "Level07".
			var cell = Obj("Level" + level.ToString("00"), levels.gameObject).AddComponent<LevelCellController>();
			cell.level = level;
			cell.button = Button(cell.gameObject, null, "btn_level_select_on", () => levels.OnSelectButtonHandler(selected));
			// Host's Takes requires an attached collider to be enabled, so disabling this collider
			// makes the level button untappable.
			cell.gameObject.AddComponent<Collider>();
			cell.levelLabel = Label(cell.gameObject, "Label", "");
			cell.levelLabel2 = Label(cell.gameObject, "Label2", "");
			cell.lockObject = Sprite(cell.gameObject, "Lock", "icon_lock").gameObject;
			cell.markObject = Sprite(cell.gameObject, "Mark", "icon_mark").gameObject;
			// Left unassigned: the cell finds its child "clear" itself.
			Sprite(cell.gameObject, "clear", "icon_clear");
		}
		Button(levels.gameObject, "Back", "btn_back", levels.OnBackButtonHandler);
		Button(levels.gameObject, "App", "btn_app", levels.OnAppButtonHandler);

		var howto = View<HowtoViewController>(content, "HowtoView");
		Sprite(howto.gameObject, "Page", "howto_page");
		Button(howto.gameObject, "Close", "btn_close", howto.OnCloseButtonHandler);

		var review = View<ReviewViewController>(content, "ReviewView");
		review.bgSprite = Sprite(review.gameObject, "Bg", "bg_window");
		Button(review.gameObject, "Ok", "btn_ok", review.OnOkButton);
		Button(review.gameObject, "No", "btn_no", review.OnNoButton);
		Button(review.gameObject, "Close", "btn_close", review.OnCloseButton);

		var popup = View<PopUpViewController>(content, "PopupView");
		popup.label = Label(popup.gameObject, "Label", "");
		Button(popup.gameObject, "Close", "btn_close", popup.OnCloseButton);
	}

	// Scene 1: a match. RootUI scales 640 x 1136 local units to the camera's 2 world units high.
	public static void Game() {
		var root = Obj("RootUI", null);
		// 2/1136 is about 0.00176: a local y of 568 lands at world y 1, so the layout spans two
		// world units.
		root.transform.localScale = Vector3.one * (2f / 1136);
		var camera = Obj("Camera", root).AddComponent<Camera>();
		var gameView = Obj("GameView", root).AddComponent<UITexture>();
		gameView.width = 600;
		gameView.height = 760;
		// The walls are 200 wide and centred at x ±420, so their inner edges sit at ±320, the
		// edges of the 640-wide field. The goals are 100 high, centred at ±480.
		Box(root, "WallLeft", "Wall", -420, 0, 200, 1136);
		Box(root, "WallRight", "Wall", 420, 0, 200, 1136);
		Box(root, "EnemyGoal", "Enemy", 0, 480, 640, 100).AddComponent<PointAreaController>();
		Box(root, "PlayerGoal", "Player", 0, -480, 640, 100).AddComponent<PointAreaController>();
		// The TOP and BOTTOM markers at y ±305 are handed to the play view by Set further down.
		var topMarker = Obj("TOP", root, 0, 305);
		var bottomMarker = Obj("BOTTOM", root, 0, -305);
		var balls = Obj("Balls", root).AddComponent<UIGrid>();

		var blocks = Obj("Blocks", root).AddComponent<BlocksController>();
		blocks.gameViewSprite = gameView;
		// The block and pad objects become prefabs that the controllers clone; they are never
		// active scene objects themselves.
		blocks.blockPrefab_P = Block("Player");
		blocks.blockPrefab_E = Block("Enemy");
		// There are two rows per side, at y ±350 and ±385. Each row is a UIGrid that spaces its
		// children 200 apart when repositioned.
		blocks.playerRows = new[] { Row(blocks.gameObject, "PlayerRow1", -350), Row(blocks.gameObject, "PlayerRow2", -385) };
		blocks.enemyRows = new[] { Row(blocks.gameObject, "EnemyRow1", 350), Row(blocks.gameObject, "EnemyRow2", 385) };

		var rackets = Obj("Rackets", root).AddComponent<RacketController>();
		// Each side gets three pads, 100, 150 and 200 wide, in that order: index 0 is the
		// narrowest.
		rackets.playerPads = new[] { 100, 150, 200 }.Select(width => Pad("Player", width)).ToArray();
		rackets.enemyPads = new[] { 100, 150, 200 }.Select(width => Pad("Enemy", width)).ToArray();

		var header = Obj("Header", root, 0, 520);
		var difficultyLabel = Label(header, "Difficulty", "");
		var levelLabel = Label(header, "Level", "");
		var playerStars = new[] { Sprite(header, "PlayerStar1", "star_off"), Sprite(header, "PlayerStar2", "star_off") };
		var enemyStars = new[] { Sprite(header, "EnemyStar1", "star_off"), Sprite(header, "EnemyStar2", "star_off") };
		var curveLabel = Label(root, "CurveLabel", "");
		curveLabel.gameObject.SetActive(false);
		var adTapScreen = Obj("AdTapScreen", root);
		// The tap screen starts inactive, so its button (on the object itself) can only be tapped
		// once the game activates it.
		adTapScreen.SetActive(false);

		var game = Obj("GameSceneController", root).AddComponent<GameSceneController>();
		Button(header, "Retry", "btn_retry", game.OnRetryButtonHandler);
		Button(adTapScreen, null, "tap_screen", game.OnBigBannerCloseHandler);
		game.adTapScreen = adTapScreen;
		// The CSV is read while scene 1 builds, so a missing or malformed file throws during that
		// load.
		game.masterStageData = StageRows();
		// Field names are passed as the classes spell them. A name with no matching field gives a
		// null FieldInfo, and the call throws.
		Set(game, "HeaderPointPlyer", playerStars);
		Set(game, "HeaderPointEnemy", enemyStars);
		Set(game, "curveLabel", curveLabel);

		// Each state view is an inactive child of the controller's object, so its Awake waits
		// until the controller shows it.
		var init = View<GameStateViewInit>(game.gameObject, "InitView");
		init.howto = Obj("Howto", init.gameObject);
		init.howto.SetActive(false);
		Sprite(init.howto, "Page", "howto_page");
		Button(init.howto, "Close", "btn_close", init.OnHowtoClose);
		Set(init, "blocksController", blocks);
		Set(init, "difficultyLabel", difficultyLabel);
		Set(init, "levelLabel", levelLabel);
		Set(init, "racketController", rackets);

		var ready = View<GameStateViewReady>(game.gameObject, "ReadyView");
		ready.ballPrefab = Ball();
		ready.ballsTransform = balls.transform;
		ready.gameView = gameView;
		ready.howtow = Sprite(ready.gameObject, "Hint", "howto_hint").gameObject;
		Button(ready.gameObject, "Start", "btn_start", ready.OnStartButton);

		var play = View<GameStateViewPlay>(game.gameObject, "PlayView");
		Set(play, "TOP", topMarker.transform);
		Set(play, "BOTTOM", bottomMarker.transform);
		Set(rackets, "m_camera", camera);
		Set(rackets, "m_targetPanel", rackets.gameObject);
		Set(rackets, "playView", play);

		// The atlas is a prefab holding star_on and star_off at 40x40; only the judge's two stars
		// point to it.
		var atlas = Engine.Prefab(new GameObject("GameAtlas")).AddComponent<UIAtlas>();
		atlas.spriteList.Add(new UISpriteData { name = "star_on", width = 40, height = 40 });
		atlas.spriteList.Add(new UISpriteData { name = "star_off", width = 40, height = 40 });
		var judge = View<GameStateViewJudge>(game.gameObject, "JudgeView");
		var playerPoint = Obj("PlayerPoint", judge.gameObject);
		Sprite(playerPoint, "Title", "point_player");
		var points = new[] { Sprite(playerPoint, "Star1", "star_off"), Sprite(playerPoint, "Star2", "star_off") };
		foreach (var point in points) {
			point.atlas = atlas;
		}
		var enemyPoint = Obj("EnemyPoint", judge.gameObject);
		Sprite(enemyPoint, "Title", "point_enemy");
		Set(judge, "PointGetPlyer", playerPoint);
		Set(judge, "PointGetEnemy", enemyPoint);
		Set(judge, "PlayerPoint", points);
		Button(judge.gameObject, "Tap", "tap_screen", judge.OnWindoeTap);

		var end = View<GameStateViewEnd>(game.gameObject, "EndView");
		var blink = Sprite(end.gameObject, "TapBlink", "tap_blink");
		blink.gameObject.SetActive(false);
		Set(end, "hideViews", new[] { header });
		Set(end, "WinGameObject", Sprite(end.gameObject, "Win", "result_win").gameObject);
		Set(end, "LoseGameObject", Sprite(end.gameObject, "Lose", "result_lose").gameObject);
		Set(end, "waitWall", Sprite(end.gameObject, "WaitWall", "wait_wall").gameObject);
		Set(end, "slider", Obj("Slider", end.gameObject).AddComponent<UISlider>());
		Set(end, "tweenAlpha", blink.gameObject.AddComponent<TweenAlpha>());
		end.nextButton = Button(end.gameObject, "Next", "btn_next", end.OnNextButtonHandler);
		// The Top button calls the scene controller's handler, not one on the end view.
		end.topButton = Button(end.gameObject, "Top", "btn_top", game.OnTopButtonHandler);
		end.shareButton = Button(end.gameObject, "Share", "btn_share", end.OnShareButtonHandler);

		// The state views go in as one array in this order, so the controller reaches them by
		// position.
		Set(game, "gameStateView", new[] { init.gameObject, ready.gameObject, play.gameObject, judge.gameObject, end.gameObject });
	}

	// Scene 2: tuning a match, a row per value of DebugModeController.
	public static void DebugMode() {
		var controller = Obj("DebugModeSceneController", null).AddComponent<DebugModeSceneController>();
		controller.cellParent = Obj("Cells", controller.gameObject);
		// The twelve handlers pair with the twelve names below by index; both arrays must stay the
		// same length, or names[row] goes out of range.
		var rows = new Action<GameObject>[] { controller.onButtonClick1, controller.onButtonClick2, controller.onButtonClick3, controller.onButtonClick4,
			controller.onButtonClick5, controller.onButtonClick6, controller.onButtonClick7, controller.onButtonClick8,
			controller.onButtonClick9, controller.onButtonClick10, controller.onButtonClick11, controller.onButtonClick12 };
		var names = new[] { "ball", "speed", "p_block_1", "p_block_2", "e_block_1", "e_block_2", "p_pad_size", "e_pad_size",
			"e_speed_min", "e_speed_max", "e_reflexes_min", "e_reflexes_max" };
		for (int row = 0; row < rows.Length; row++) {
			var cell = Obj(names[row], controller.cellParent);
			Label(cell, "Label", "");
			// Four buttons per row are named "1" to "4". `click` and `button` are fresh on each
			// pass, so "tap speed/3" calls onButtonClick2 with the object "3".
			for (int index = 1; index <= 4; index++) {
				var click = rows[row];
				var button = Obj(index.ToString(), cell);
				Button(button, null, "btn_" + index, () => click(button));
			}
		}
		Button(controller.gameObject, "Back", "btn_back", controller.onBack);
		Button(controller.gameObject, "Go", "btn_go", controller.onGo);
	}

	/// <summary>The stage rows from MasterStageData.csv, as Unity loads the scene's asset.</summary>
	static MasterStageData StageRows() {
		var data = new MasterStageData();
		// The file is read from the executable's folder. The header line names StageData fields,
		// and each non-empty line after it becomes a row. With a header "id,speed" and a line
		// "4,1.5", the row gets id 4 and speed 1.5f. A line with fewer values than columns, or a
		// column naming no field, throws.
		var lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "MasterStageData.csv"));
		var columns = lines[0].Split(',');
		foreach (var line in lines.Skip(1).Where(l => l.Length > 0)) {
			var row = new MasterStageData.StageData();
			var values = line.Split(',');
			for (int i = 0; i < columns.Length; i++) {
				var field = typeof(MasterStageData.StageData).GetField(columns[i]);
				field.SetValue(row, Convert.ChangeType(values[i], field.FieldType, CultureInfo.InvariantCulture));
			}
			data.param.Add(row);
		}
		return data;
	}

	static GameObject Ball() {
		// The ball has a Rigidbody, so Engine's physics moves it and tests it against the other
		// colliders; its 30x30 size is kept on the sprite.
		var ball = Engine.Prefab(new GameObject("Ball"));
		ball.tag = "Ball";
		var sprite = ball.AddComponent<UISprite>();
		sprite.spriteName = "ball";
		sprite.width = sprite.height = 30;
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<Collider>();
		ball.AddComponent<Ball>();
		return ball;
	}

	static GameObject Block(string side) {
		var block = Engine.Prefab(new GameObject(side + "Block"));
		block.tag = side;
		var sprite = block.AddComponent<UISprite>();
		sprite.spriteName = "block_" + side.ToLower();
		// The block's width stays at UIWidget's default of 100.
		sprite.height = 20;
		block.AddComponent<Collider>();
		block.AddComponent<Block>();
		return block;
	}

	// A pad with a child "Center" in its middle: a hit there is a clean hit.
	static GameObject Pad(string side, int width) {
		var pad = Engine.Prefab(new GameObject(side + "Pad" + width));
		pad.tag = side;
		var sprite = pad.AddComponent<UISprite>();
		sprite.spriteName = "pad_" + side.ToLower();
		sprite.width = width;
		sprite.height = 20;
		pad.AddComponent<Collider>();
		// The centre child has the pad's tag and its own 24-wide collider, so a hit in the middle
		// overlaps both the pad and its centre.
		var center = Sprite(pad, "Center", "pad_center");
		center.width = 24;
		center.height = 20;
		center.gameObject.tag = side;
		center.gameObject.AddComponent<Collider>();
		return pad;
	}

	static GameObject Row(GameObject parent, string name, float y) {
		var row = Obj(name, parent, 0, y);
		row.AddComponent<UIGrid>();
		return row;
	}

	// A box collider sized by its scale.
	static GameObject Box(GameObject parent, string name, string tag, float x, float y, float width, float height) {
		var box = Obj(name, parent, x, y);
		box.tag = tag;
		// The scale sets the box's size, and RootUI's scale applies on top: a 200 x 1136 wall ends
		// up about 0.35 x 2 world units.
		box.transform.localScale = new Vector3(width, height, 1);
		box.AddComponent<Collider>();
		return box;
	}

	static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0) {
		var go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent.transform;
			// A child's local scale is set to one so it takes its parent's scale; everything under
			// RootUI gets 2/1136.
			go.transform.localScale = Vector3.one;
		}
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static T View<T>(GameObject parent, string name) where T : MonoBehaviour {
		var view = Obj(name, parent);
		// The object is deactivated before the component is added, so Engine's Wake skips it and
		// Awake waits until the view is activated.
		view.SetActive(false);
		return view.AddComponent<T>();
	}

	static UILabel Label(GameObject parent, string name, string text) {
		var label = Obj(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static UISprite Sprite(GameObject parent, string name, string spriteName) {
		var sprite = Obj(name, parent).AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	// A button on its own new child, or with a null name on the parent itself.
	static UIButton Button(GameObject parent, string name, string sprite, Action click) {
		// The button's name for `tap` is its object's name, so a null name makes the button tapped
		// by the parent's name.
		var button = (name == null ? parent : Obj(name, parent)).AddComponent<UIButton>();
		button.normalSprite = sprite;
		button.onClick.Add(click);
		return button;
	}

	// Fills a field as a scene's inspector does, private ones too.
	static void Set(object target, string field, object value) {
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}
}
