using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine is one static world: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the host on a prefs folder and drives it with the player's commands, as a user does.
/// </summary>
public static class Play {
	static StringWriter output = new StringWriter();

	static float lastSpeed;
	static int swing;

	/// <summary>An empty world on a fresh prefs folder, without the host.</summary>
	public static void Empty() {
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", NewFolder());
		Engine.Reset();
	}

	public static string NewFolder() {
		return Directory.CreateTempSubdirectory("game-test").FullName;
	}

	/// <summary>Starts the game on a fresh prefs folder, or on the one given; returns what it printed.</summary>
	public static string Start(string folder = null) {
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", folder ?? NewFolder());
		output = new StringWriter();
		Console.SetOut(output);
		Host.Start();
		return output.ToString();
	}

	/// <summary>Runs the commands; returns what they printed.</summary>
	public static string Run(params string[] commands) {
		int from = output.GetStringBuilder().Length;
		foreach (var command in commands) {
			Host.Command(command);
		}
		return output.ToString().Substring(from);
	}

	/// <summary>Steps frames until the condition holds, at most the seconds given.</summary>
	public static bool Until(Func<bool> condition, float seconds, Action eachFrame = null) {
		for (float time = 0; time < seconds; time += Engine.StepTime) {
			if (condition()) {
				return true;
			}
			if (eachFrame != null) {
				eachFrame();
			}
			Engine.Step();
		}
		return condition();
	}

	/// <summary>
	/// One frame of a player: to win, the pad follows the ball and swings aside after each return,
	/// which curves it past the enemy; to lose, the pad keeps away from the ball.
	/// </summary>
	static void Steer(bool win) {
		var game = SingletonMono<GameSceneController>.instance;
		if (game.nowGameState != GameSceneController.GameState.Play) {
			return;
		}
		var ball = game.balls[0].transform.localPosition;
		float speed = game.balls[0].GetComponent<Rigidbody>().velocity.y;
		if (speed > 0 && lastSpeed <= 0 && ball.y < -250) {
			swing = 8;
		}
		lastSpeed = speed;
		Run(PointerAt(win && swing-- <= 0 ? ball.x : ball.x > 0 ? -300 : 300));
	}

	/// <summary>Plays the rally until the condition holds.</summary>
	public static bool Rally(bool win, Func<bool> until) {
		return Until(until, 300, () => Steer(win));
	}

	/// <summary>Plays rounds, tapping on after each point, until the match ends.</summary>
	public static bool Match(bool win) {
		var game = SingletonMono<GameSceneController>.instance;
		return Until(() => game.nowGameState == GameSceneController.GameState.End, 900, () => {
			if (game.nowGameState == GameSceneController.GameState.Judge) {
				Run("tap Tap");
			} else if (game.nowGameState == GameSceneController.GameState.Ready) {
				Run("tap Start");
			} else {
				Steer(win);
			}
		});
	}

	/// <summary>The pointer command that puts the player's pad at that x in the court's units.</summary>
	public static string PointerAt(float x) {
		return "pointer " + (540 + x * 1080 / 639f).ToString(System.Globalization.CultureInfo.InvariantCulture) + " 960";
	}

	public static T Get<T>(string name) {
		return GameObject.Find(name).GetComponent<T>();
	}

	public static bool Shown(string name) {
		return GameObject.Find(name) != null;
	}

	public static object Field(object target, string name) {
		return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
	}
}
