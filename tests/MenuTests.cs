/*
 * Boots the game through Play and checks the top menu and the screens reached from it by tapping
 * named objects and reading their UI components and saved PlayerPrefs. Where a value must survive
 * a restart, such as the visit count or the sound choice, the test reuses one prefs folder across
 * Play.Start calls. GAME_DATA_PATH points the host at the prefs folder and GAME_WEB_PATH at local
 * web files.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The top menu, the review prompt, sound, how-to, share, and the difficulty and level selects.
public class MenuTests {
	static SoundManager Sound { get { return SingletonMono<SoundManager>.instance; } }

	/// <summary>
	/// Points the host at folder and saves the visit count there before a boot, so a count of 4
	/// makes the next Start the fifth visit.
	/// </summary>
	static void SetVisits(string folder, int visits) {
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", folder);
		PlayerPrefs.SetInt(Config.TOPVIEW_COUNT, visits);
		PlayerPrefs.Save();
	}

	[Fact]
	public void BootPlaysTheMusicShowsTheTopMenuAndStartsTracking() {
		var output = Play.Start();
		Assert.Contains("IGAWorks tracking started", output);
		Assert.True(Sound.bgmPlay.isPlaying && Sound.bgmPlay.loop);
		Assert.Equal("bgm_0", Sound.bgmPlay.clip.name);
		Assert.True(Play.Shown("TopView"));
		// Boot has also released stage 41, the first of HARD.
		Assert.True(PPPlayerPrefs.GetStageRelease(41));
	}

	[Fact]
	public void TheTopMenuFetchesTheRatiosAndShowsABannerAgainOnReturn() {
		Play.Start();
		var ratios = SingletonMono<AdManager>.instance.adRateData;
		Assert.Equal(new[] { 70, 30, 50, 100 }, new[] { ratios.banner.admob, ratios.banner.adgeneration, ratios.rectangle.admob, ratios.result_rectangle.admob });
		Assert.NotNull(Play.Field(SingletonMono<AdMobManager>.instance, "interstitial"));
		// One banner sits at the bottom; leaving for the difficulty select takes it off screen and
		// Back puts one back.
		Assert.Single(AdScreen.OnScreen, ad => ad.EndsWith("at Bottom"));
		var output = Play.Run("tap Start", "tap Back");
		Assert.Contains("Ad off screen", output);
		Assert.Contains("Ad on screen", output);
		Assert.Single(AdScreen.OnScreen, ad => ad.EndsWith("at Bottom"));
	}

	[Fact]
	public void TheSponsorDrawFollowsTheRatiosAndResultSlotsAlwaysGoToAdMob() {
		Play.Start();
		var ads = SingletonMono<AdManager>.instance;
		ads.adRateData = new AdRateData(new Rate(100, 0), new Rate(0, 0), new Rate(100, 0), new Rate(0, 100));
		// Counts how many of 2000 draws for one ad type go to AdMob.
		Func<AdManager.Adtype, int> admobDraws = type => Enumerable.Range(0, 2000).Count(i => ads.GetSponsor(type) == AdManager.Sponsor.Admob);
		// A draw in 0..100 goes to AdMob only on 0.
		Assert.InRange(admobDraws(AdManager.Adtype.Banner), 1, 100);
		// Every other type goes to AdMob on all 2000 draws under these ratios.
		Assert.Equal(2000, admobDraws(AdManager.Adtype.BannerResult));
		Assert.Equal(2000, admobDraws(AdManager.Adtype.Rectangle));
		Assert.Equal(2000, admobDraws(AdManager.Adtype.RectangleResult));
		Assert.Equal(2000, admobDraws(AdManager.Adtype.Interstitial));
	}

	[Fact]
	public void EveryFifthVisitAsksForAReviewAndOkReleasesTwoTiers() {
		var folder = Play.NewFolder();
		// Visits one to four show no prompt; each quit saves the count to the folder so the fifth
		// boot asks.
		for (int visit = 1; visit < 5; visit++) {
			Play.Start(folder);
			Assert.False(Play.Shown("ReviewView"));
			Play.Run("quit");
		}
		Play.Start(folder);
		Assert.True(Play.Shown("ReviewView"));
		Assert.Contains("Open URL: " + Config.ANDROID_STORE_URL, Play.Run("tap Ok"));
		Assert.False(Play.Shown("ReviewView"));
		Assert.True(Play.Shown("TopView"));
		// Ok opens the store page, releases stage 61 and records the review as 1.
		Assert.True(PPPlayerPrefs.GetStageRelease(61));
		Assert.Equal(1, PlayerPrefs.GetInt(Config.REVIEW));
	}

	[Fact]
	public void NoAndCloseOnlyCloseAndThereIsNoPromptOnceReviewedOrWhenTheServerSaysNo() {
		var folder = Play.NewFolder();
		// No and Close each dismiss the prompt on a fifth visit without releasing stage 61.
		foreach (var button in new[] { "No", "Close" }) {
			SetVisits(folder, 4);
			Play.Start(folder);
			Play.Run("tap ReviewView/" + button);
			Assert.False(Play.Shown("ReviewView"));
			Assert.True(Play.Shown("TopView"));
			Assert.False(PPPlayerPrefs.GetStageRelease(61));
		}
		var web = Play.NewFolder();
		Directory.CreateDirectory(Path.Combine(web, "www.apps.example/apps/hockey_android"));
		// A mode.txt holding 0 under the web path turns the prompt off even on the tenth visit.
		File.WriteAllText(Path.Combine(web, "www.apps.example/apps/hockey_android/mode.txt"), "0");
		Environment.SetEnvironmentVariable("GAME_WEB_PATH", web);
		try {
			SetVisits(folder, 9);
			Play.Start(folder);
			Assert.False(Play.Shown("ReviewView"));
		} finally {
			// Cleared in finally so the web path set here is gone even if the assertion fails.
			Environment.SetEnvironmentVariable("GAME_WEB_PATH", null);
		}
		SetVisits(folder, 14);
		// With REVIEW at 1 the fifteenth visit shows no prompt.
		PlayerPrefs.SetInt(Config.REVIEW, 1);
		PlayerPrefs.Save();
		Play.Start(folder);
		Assert.False(Play.Shown("ReviewView"));
	}

	[Fact]
	public void TheSoundButtonStopsAndStartsTheMusicAndTheChoiceIsKept() {
		var folder = Play.NewFolder();
		Play.Start(folder);
		Play.Run("tap Sound");
		Assert.False(Sound.bgmPlay.isPlaying);
		Assert.Equal("btn_sound_off", Play.Get<UIButton>("Sound").normalSprite);
		// The effect is stopped first so the Howto tap shows whether it plays; with sound off it
		// stays silent.
		Sound.sePlay.Stop();
		Play.Run("tap Howto");
		Assert.False(Sound.sePlay.isPlaying);
		// The off choice is saved and read back on the next boot from the same folder, and turning
		// it on stores 1.
		Play.Run("quit");
		Play.Start(folder);
		Assert.False(Sound.bgmPlay.isPlaying);
		Play.Run("tap Sound");
		Assert.True(Sound.bgmPlay.isPlaying);
		Assert.Equal("btn_sound_on", Play.Get<UIButton>("Sound").normalSprite);
		Assert.Equal(1, PlayerPrefs.GetInt(Config.KEY_SOUND_FLG));
	}

	[Fact]
	public void HowtoOpensOverTheTopMenuAndCloseReturnsToIt() {
		Play.Start();
		Play.Run("tap Howto");
		Assert.True(Play.Shown("HowtoView") && Play.Shown("TopView"));
		Play.Run("tap HowtoView/Close");
		Assert.False(Play.Shown("HowtoView"));
		Assert.True(Play.Shown("TopView"));
	}

	[Fact]
	public void ShareSendsTheFirstUnclearedLevelWithTheMessageAndTheStoreUrl() {
		Play.Start();
		PPPlayerPrefs.SetStageClear(1);
		// With stage 1 cleared the first uncleared level is 2; once all 120 are cleared the level
		// part drops out of the message.
		Assert.Contains("Share: Level 2" + Config.SNS_MESSAGE + Config.IOS_STORE_URL, Play.Run("tap Share"));
		for (int id = 1; id <= 120; id++) {
			PPPlayerPrefs.SetStageClear(id);
		}
		Assert.Contains("Share: " + Config.SNS_MESSAGE + Config.IOS_STORE_URL, Play.Run("tap Share"));
	}

	[Fact]
	public void DifficultySelectOpensAnUnlockedTierAndExplainsALockedOne() {
		Play.Start();
		Play.Run("tap Start");
		Assert.Equal("btn_stage_select_on", Play.Get<UIButton>("EASY").normalSprite);
		Assert.False(Play.Get<GameStageCellView>("EASY").lockObject.activeSelf);
		Assert.Equal("btn_stage_select_off", Play.Get<UIButton>("SUPER").normalSprite);
		Assert.True(Play.Get<GameStageCellView>("SUPER").lockObject.activeSelf);
		Play.Run("tap SUPER");
		// The popup for a locked SUPER names HARD, the tier before it.
		Assert.Equal("「HARD」を15個クリアすると開放されます。", Play.Get<PopUpViewController>("PopupView").label.text);
		Play.Run("tap PopupView/Close");
		Assert.False(Play.Shown("PopupView"));
		Play.Run("tap NOMAL");
		Assert.True(Play.Shown("LevelSelectView"));
		Assert.False(Play.Shown("StageSelectView"));
		Assert.Equal(Config.Difficulty.NOMAL, SingletonMono<User>.instance.difficulty);
	}

	[Fact]
	public void EachLockedTierHasItsMessageALockedHardDoesNothingAndAReleaseOpensATier() {
		Play.Start();
		// Unreleasing stage 41 locks HARD, so the tap on it opens neither a popup nor the level
		// select.
		PlayerPrefs.SetInt(string.Format(Config.KEY_STAGE_RELEASE, 41), 0);
		Play.Run("tap Start", "tap HARD");
		Assert.True(Play.Shown("StageSelectView"));
		Assert.False(Play.Shown("PopupView") || Play.Shown("LevelSelectView"));
		Play.Run("tap SUPECIL");
		Assert.Equal("「SUPER」を15個クリアすると開放されます。", Play.Get<PopUpViewController>("PopupView").label.text);
		Play.Run("tap PopupView/Close", "tap GOD");
		Assert.Equal("「SUPECIL」を15個クリアすると開放されます。", Play.Get<PopUpViewController>("PopupView").label.text);
		Play.Run("tap PopupView/Close");
		// Releasing 61 opens SUPER at once, and its button shows the on sprite when the select
		// comes back.
		PPPlayerPrefs.SetStageRelease(61);
		Play.Run("tap SUPER");
		Assert.True(Play.Shown("LevelSelectView"));
		Play.Run("tap LevelSelectView/Back");
		Assert.Equal("btn_stage_select_on", Play.Get<UIButton>("SUPER").normalSprite);
		Assert.Contains("Open URL: " + Config.ANDROID_APP_BANNER_URL, Play.Run("tap StageSelectView/App"));
		Play.Run("tap StageSelectView/Back");
		Assert.True(Play.Shown("TopView"));
	}

	[Fact]
	public void AnOpenLevelLoadsTheMatchAndALockedOneTakesNoTap() {
		Play.Start();
		PPPlayerPrefs.SetStageClear(1);
		Play.Run("tap Start", "tap EASY");
		var first = Play.Get<LevelCellController>("Level01");
		Assert.True(first.clear.activeSelf && first.markObject.activeSelf);
		Assert.Equal("01", first.levelLabel.text);
		// Level 4 is not released, so its collider is off, the tap reports disabled and scene 0
		// stays loaded.
		Assert.False(Play.Get<Collider>("Level04").enabled);
		Assert.Contains("disabled", Play.Run("tap Level04"));
		Assert.Equal(0, Application.loadedLevel);
		Play.Run("tap Level02");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(2, SingletonMono<User>.instance.stage_id);
	}

	[Fact]
	public void LevelCellsOfAHigherTierShowTheirIdsAndMarkNone() {
		Play.Start();
		Play.Run("tap Start", "tap NOMAL");
		var open = Play.Get<LevelCellController>("Level01");
		// In NOMAL only the first cell is open, stage 21 from boot, and shows its id; the locked
		// second cell shows its position 02.
		Assert.Equal("21", open.levelLabel.text);
		Assert.False(open.markObject.activeSelf || open.lockObject.activeSelf || open.clear.activeSelf);
		var locked = Play.Get<LevelCellController>("Level02");
		Assert.Equal("02", locked.levelLabel.text);
		Assert.Equal("btn_level_select_off", locked.button.normalSprite);
		Assert.True(locked.lockObject.activeSelf);
		Assert.Contains("Open URL: " + Config.ANDROID_APP_BANNER_URL, Play.Run("tap LevelSelectView/App"));
		Play.Run("tap LevelSelectView/Back");
		Assert.True(Play.Shown("StageSelectView"));
	}
}
