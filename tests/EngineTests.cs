/*
 * Checks the engine's timing helpers and scene persistence through the game host. It checks that
 * waits scheduled on the CoroutineUtil singleton fire only on their frame or after their time. It
 * checks that the pool object and its pending waits survive a level load while scene objects are
 * replaced, and that deactivating an object ends its coroutines. Each test boots with Play.Start
 * and advances time with Engine.Step or Engine.Run.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The waits and the scene loading that the game rests on.
public class EngineTests {
	[Fact]
	public void CoroutineUtilRunsEachActionOnItsStepAndNotBefore() {
		Play.Start();
		var calls = new List<string>();
		var util = SingletonMono<CoroutineUtil>.instance;
		util.CallWaitForOneFrame(() => calls.Add("frame"));
		util.CallWaitForTargetFrame(3, () => calls.Add("three"));
		util.CallWaitForSeconds(0.1f, () => calls.Add("seconds"));
		// A target frame of 0 runs at once, before any Step, so "now" is already in the first
		// snapshot taken below.
		util.CallWaitForTargetFrame(0, () => calls.Add("now"));
		var seen = new List<string> { string.Join(" ", calls) };
		for (int step = 1; step <= 5; step++) {
			Engine.Step();
			seen.Add(string.Join(" ", calls));
		}
		Assert.Equal(new[] { "now", "now frame", "now frame", "now frame three", "now frame three", "now frame three seconds" }, seen);
	}

	[Fact]
	public void ThePoolKeepsItsChildrenAndWaitsAcrossLoadsAndASecondPoolDestroysItself() {
		Play.Start();
		var pool = GameObject.Find("DontLoadDestroyPool");
		var util = SingletonMono<CoroutineUtil>.instance;
		var viewManager = SingletonMono<ViewManager>.instance;
		bool ran = false;
		util.CallWaitForSeconds(0.5f, () => ran = true);
		Application.LoadLevel(0);
		Engine.Step();
		Assert.Single(GameObject.FindGameObjectsWithTag(DontLoadDestroyPool.TAG_NAME));
		Assert.True(pool != null && util != null);
		// The util hangs under the pool object, which is how it survives the load; the old
		// ViewManager is gone and a new one comes from the reloaded scene.
		Assert.Same(pool.transform, util.transform.parent);
		Assert.True(viewManager == null);
		Assert.True(SingletonMono<ViewManager>.instance != null);
		// The half-second wait is still pending after the load and fires only once 0.5 s more has
		// run.
		Assert.False(ran);
		Engine.Run(0.5f);
		Assert.True(ran);
	}

	[Fact]
	public void ACoroutineEndsWhenItsObjectIsDeactivatedSoARetryStopsTheServe() {
		Play.Start();
		Play.Run("tap Debug", "tap ball/2", "tap Go", "tap Start", "wait 0.5", "tap Retry", "wait 1");
		var game = SingletonMono<GameSceneController>.instance;
		Assert.Equal(GameSceneController.GameState.Ready, game.nowGameState);
		Assert.Equal(2, game.balls.Count);
		Assert.DoesNotContain(game.balls, ball => ball.GetComponent<Ball>().isShoted);
	}
}
