/*
 * xUnit tests that run the game through Program one frame at a time. The constructor sends console
 * output into a StringWriter and reloads the scene with one button on each half of the screen.
 * Each test then advances time with Run or Frame, or sets Input.touches itself. It checks
 * positions, spawn counts, private int fields read by reflection, printed text and saved
 * PlayerPrefs.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// One class, as the scripts share static state.
public class GameTests {
	/// <summary>
	/// Debug.Log, PlayOneShot and GUI.Label all print to the console in the stubs, so tests look
	/// for their text here.
	/// </summary>
	StringWriter output = new();

	public GameTests() {
		System.Console.SetOut(output);
		Program.Load(null);
	}

	/// <summary>
	/// Frame sets Time.time to frameCount / 60 before it increments the count, so Run(2) stops
	/// after the frame stamped exactly 2.0, which is 121 frames from a fresh load.
	/// </summary>
	static void Run(float seconds) {
		while (Time.time < seconds)
			Program.Frame();
	}

	/// <summary>
	/// GetField gives null for a missing name, so a misspelt field fails with
	/// NullReferenceException, not an assertion.
	/// </summary>
	static int Field(object script, string name) => (int)script.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(script);

	static BallBoxScript Box() => GameObject.scene.First(g => g.name == "BallBox").GetComponent<BallBoxScript>();

	/// <summary>
	/// Load keeps the coin prefab out of scene; the clone made by Instantiate joins scene through
	/// the GameObject constructor.
	/// </summary>
	static GameObject Drop(Vector3 at) => ((Component)Object.Instantiate(Box().ball, at, new())).gameObject;

	/// <summary>
	/// With the 800-pixel screen, x 100 lies in the left inset (0 to 400), 700 in the right (400 to
	/// 800) and 900 in neither.
	/// </summary>
	static int Turn(TouchPhase phase, float x) {
		Input.touches = new[] { new Touch { phase = phase, position = new(x, 50) } };
		Program.Frame();
		return PlayerBehaviourScript.turnDirection;
	}

	[Fact]
	public void CoinRainGrowsWithTheTimerAndStopsFrom29() {
		Run(2.5f);
		var coins = GameObject.scene.Where(g => g.name == "ball_coin(Clone)").Select(g => g.transform.position).ToList();
		Assert.Equal(5, coins.Count);
		Assert.All(coins, p => Assert.True(p.x >= -10 && p.x <= 9 && p.z >= -10 && p.z <= 9));
		foreach (var (seconds, spawned) in new[] { (7.5f, 19), (12.5f, 47), (25.5f, 161), (29.9f, 191) }) {
			Run(seconds);
			Assert.Equal(spawned, Field(Box(), "n"));
		}
	}

	[Fact]
	public void LandedCoinGoesAfterTwoSecondsAndCaughtCoinScores() {
		// Far from player and person, starting at y 1, it drops 1/6 a frame and meets the plane on
		// its sixth frame.
		var landed = Drop(new(100, 1, 100));
		var caught = Drop(Program.player.transform.position);
		Program.Frame();
		Assert.DoesNotContain(caught, GameObject.scene);
		Assert.Contains("play coin", output.ToString());
		Assert.Equal(1, Field(Program.player, "score"));
		Run(2);
		Assert.Contains(landed, GameObject.scene);
		Run(2.2f);
		Assert.DoesNotContain(landed, GameObject.scene);
	}

	[Fact]
	public void RunnerMovesForwardAndTurnsOn1Or2() {
		var t = Program.player.transform;
		foreach (var (turn, angle) in new[] { (0, 0f), (1, 5f), (2, 0f), (3, 0f) }) {
			PlayerBehaviourScript.turnDirection = turn;
			Program.Frame();
			Assert.Equal(angle, t.rotation.eulerAngles.y);
		}
		Assert.True(t.position.x > 0.03f && t.position.z > 1.59f);
	}

	[Fact]
	public void ButtonsTurnWhileHeld() {
		Assert.Equal(2, Turn(TouchPhase.Began, 100));
		Assert.Equal(0, Turn(TouchPhase.Ended, 700));
		Assert.Equal(0, Turn(TouchPhase.Stationary, 900));
		Assert.Equal(1, Turn(TouchPhase.Stationary, 700));
		Program.Load("left");
		Assert.Equal(2, Turn(TouchPhase.Stationary, 700));
		Assert.Equal(0, Turn(TouchPhase.Ended, 700));
		Program.Load("right");
		Assert.Equal(1, Turn(TouchPhase.Stationary, 100));
	}

	[Fact]
	public void MovedTouchPutsTheTarget() {
		Input.touches = new[] { new Touch { phase = TouchPhase.Moved, position = new(430, 250) } };
		Program.Frame();
		// (430 − 400) / 10 gives x 3 and (250 − 240) / 10 gives y 1 before the stub camera adds
		// its own position.
		Assert.Equal(new(3, 1, 0.4f), Program.player.target.position);
	}

	[Fact]
	public void PersonLogsAndCountsHits() {
		Drop(Program.person.transform.position);
		Run(0.5f);
		Assert.Contains("hit : ball_coin(Clone)", output.ToString());
		Assert.Equal(1, Field(Program.person, "n"));
	}

	[Fact]
	public void RoundShowsTheHudEndsAfter30SecondsAndSavesScores() {
		// With the stored high score at -1, any score of 0 or more from the round should replace
		// it.
		PlayerPrefs.SetInt("highScore", -1);
		// The Began touch at second 0 in the left half holds until the Ended line at second 5.
		File.WriteAllText("touches", "0 Began 100 50\n5 Ended 100 50");
		Program.Main(new[] { "touches" });
		Assert.EndsWith("GameOverScene\n", output.ToString());
		Assert.Equal(-1500, Program.player.transform.rotation.eulerAngles.y);
		var score = Field(Program.player, "score");
		Assert.Contains($"Timer 30.0 Score {score} ", output.ToString());
		Assert.Equal(score, PlayerPrefs.GetInt("highScore", 0));
		// Raising the high score above the round's score checks that DoGameOver keeps the higher
		// value and still stores lastScore.
		PlayerPrefs.SetInt("highScore", score + 1);
		PlayerPrefs.SetInt("lastScore", -1);
		Program.player.gameObject.SendMessage("DoGameOver");
		Assert.Equal(score + 1, PlayerPrefs.GetInt("highScore", 0));
		Assert.Equal(score, PlayerPrefs.GetInt("lastScore", 0));
	}
}
