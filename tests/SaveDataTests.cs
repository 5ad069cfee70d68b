/*
 * Checks PPPlayerPrefs directly in an empty world without the host: first-run defaults, and how
 * stage clears and releases are stored and counted. Engine.Reset restarts the world on the same
 * prefs folder, so the later reads come back from the saved file.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The save-data rules that boot, share and the level select rest on.
public class SaveDataTests {
	[Fact]
	public void FirstRunTurnsSoundOnAndReleasesTheStartingStagesOnce() {
		Play.Empty();
		// Adding the component writes the first-run values; a second add leaves the sound flag at
		// the 0 set in between.
		new GameObject("Prefs").AddComponent<PPPlayerPrefs>();
		Assert.Equal(1, PlayerPrefs.GetInt(Config.KEY_SOUND_FLG));
		Assert.Equal(new[] { 1, 2, 3, 21, 41 }, Enumerable.Range(1, 120).Where(PPPlayerPrefs.GetStageRelease));
		PlayerPrefs.SetInt(Config.KEY_SOUND_FLG, 0);
		new GameObject("Prefs").AddComponent<PPPlayerPrefs>();
		Assert.Equal(0, PlayerPrefs.GetInt(Config.KEY_SOUND_FLG));
	}

	[Fact]
	public void ClearsAreKeptApartFromReleasesAndMakeTheScoreAndTheFirstUnclearedLevel() {
		Play.Empty();
		PPPlayerPrefs.SetStageClear(1);
		PPPlayerPrefs.SetStageClear(2);
		PPPlayerPrefs.SetStageClear(5);
		PPPlayerPrefs.SetStageRelease(7);
		// A new start reads them back from the saved file.
		Engine.Reset();
		Assert.False(PPPlayerPrefs.GetStageRelease(5));
		Assert.False(PPPlayerPrefs.GetStageClear(7));
		Assert.True(PPPlayerPrefs.GetStageRelease(7));
		// Clears 1, 2 and 5 give a score of 3 and leave 3 as the first uncleared level; with all
		// 120 cleared the score is 120 and the level is 0.
		Assert.Equal(3, PPPlayerPrefs.GetScore());
		Assert.Equal(3, PPPlayerPrefs.GetStageNotClearLevel());
		for (int id = 1; id <= 120; id++) {
			PPPlayerPrefs.SetStageClear(id);
		}
		Assert.Equal(120, PPPlayerPrefs.GetScore());
		Assert.Equal(0, PPPlayerPrefs.GetStageNotClearLevel());
	}
}
