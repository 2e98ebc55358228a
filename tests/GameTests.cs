/*
 * Plays the game through the example's Build, Touch and Wait, then checks GameControl's state, the
 * text of named Text objects and counts of tagged objects after set numbers of 0.02-second frames.
 * The constructor gives each test a fresh save folder before building, so a profile written by one
 * test cannot unlock levels in another, while a second Build within the same test reads what the
 * first one saved. ToLevelSelect brings a new game from the titles to the level select, and Play,
 * called from there, steers to a level and starts it.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// the engine's state is static
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the scene through the example and drives it with touches and frames.
public class GameTests {
	GameControl control;

	public GameTests () {
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		control = Program.Build();
	}

	static string Shown (string name) {
		return GameObject.Find(name).GetComponent<Text>().text;
	}
	static int Bricks () {
		return GameObject.FindGameObjectsWithTag("brick").Length;
	}
	static void ToLevelSelect () {
		// Waiting 9 s takes the titles through to the introduction, as the first test checks; the
		// 2.5 s wait then covers the fade into the level select.
		Program.Wait(9);
		Program.Touch("Button Start");
		Program.Wait(2.5f);
	}
	// from the level select, picks the level with the joystick and starts it with fire
	static void Play (int level) {
		// The selection starts on level 1 and each plain touch moves it by one, so Play(4) touches
		// right three times.
		for (int i = 1; i < level; i++) Program.Touch("Control Right");
		Program.Touch("Button Fire");
		Program.Wait(3);
	}

	[Fact]
	public void TitlesGiveWayToIntroductionPagesThatCycle () {
		Program.Wait(9);
		Assert.Equal(GameControl.gameState.introduction, control.state);
		Assert.Contains("CONTROLS", Shown("Text"));
		Program.Wait(12);
		Assert.StartsWith("TOKEN CAPSULES", Shown("Text"));
		Assert.True(GameObject.Find("Token Capsules").GetComponent<Renderer>().enabled);
		Program.Wait(12);
		Assert.StartsWith("SELVINEX", Shown("Text"));
		Assert.False(GameObject.Find("Token Capsules").GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void StartFadesToLevelSelect () {
		Program.Wait(9);
		Program.Touch("Button Start");
		Program.Wait(1.1f);
		// fire does nothing while the level select fades in
		Program.Touch("Button Fire");
		Program.Wait(1);
		Assert.Equal(GameControl.gameState.levelselection, control.state);
		Assert.Equal("LEVEL SELECT\n\n''LEARNER''\nRECORD TIME - 3:59", Shown("Level Text"));
	}

	[Fact]
	public void JoystickMovesOneLevelATouchAndWraps () {
		ToLevelSelect();
		// Left from level 1 wraps to level 12; the three rights then pass levels 1 and 2 to reach
		// level 3.
		Program.Touch("Control Left", 0.5f);
		Program.Wait(0.1f);
		Assert.Equal("LEVEL SELECT\n\nLOCKED IN LITE VERSION\nRECORD TIME - ?:??", Shown("Level Text"));
		for (int i = 0; i < 3; i++) Program.Touch("Control Right", 0.3f);
		Program.Wait(0.1f);
		Assert.Equal("LEVEL SELECT\n\n???????\nRECORD TIME - ?:??", Shown("Level Text"));

		// a finger that lands on nothing and slides onto the joystick moves it too
		Input.touches = new Touch[] { new Touch { position = new Vector2(0, -5), phase = TouchPhase.Began } };
		Engine.Frame(Program.frame);
		Input.touches[0] = new Touch { position = new Vector2(-3, -2), phase = TouchPhase.Moved };
		Program.Wait(0.3f);
		Input.touches = new Touch[0];
		Program.Wait(0.1f);
		Assert.Equal("LEVEL SELECT\n\n''EYE''\nRECORD TIME - 3:59", Shown("Level Text"));
	}

	[Fact]
	public void TouchedLevelButtonStartsOnlyAnUnlockedLevelAndTheBatFollowsTouchesAndAnglesTheBall () {
		ToLevelSelect();
		// Level 3 is still locked, so touching it twice leaves the game at the level select;
		// touching Level 1 twice reaches startbat.
		Program.Touch("Level 3");
		Program.Touch("Level 3");
		Program.Wait(2);
		Assert.Equal(GameControl.gameState.levelselection, control.state);
		Program.Touch("Level 1");
		Program.Touch("Level 1");
		Program.Wait(3);
		Assert.Equal(GameControl.gameState.startbat, control.state);
		Assert.Equal(3, Bricks());
		// There is one icon per spare life, and a level starts with two.
		Assert.Equal(2, Engine.scene.Count(g => g.name == "Bat Icon"));
		Assert.Single(GameObject.FindGameObjectsWithTag("ball"));

		// a touch on the bat's side moves it until its middle is under the finger
		Program.Touch("Bat Left", 0.5f);
		Assert.InRange(control.Bat.transform.position.x, -0.75f, -0.25f);
		Program.Touch("Bat Right", 0.5f);
		Assert.InRange(control.Bat.transform.position.x, -0.25f, 0.25f);
		Assert.Equal(control.Bat.transform.position.x, GameObject.FindGameObjectWithTag("ball").transform.position.x);
		Bat bat = control.Bat.GetComponent<Bat>();
		bat.direction = Bat.move.left;
		Program.Touch("Bat Idle");
		Assert.Equal(Bat.move.idle, bat.direction);

		// the ball comes back off the bat angled by where it meets it
		Program.Touch("Button Fire");
		Program.Touch("Bat Right", 0.3f);
		Program.Wait(2);
		Assert.True(GameObject.FindGameObjectWithTag("ball").transform.position.x < -0.1f);
	}

	[Fact]
	public void FireLaunchesAndBrokenBricksWinTheLevelAndItIsSaved () {
		ToLevelSelect();
		Play(2);
		Program.Touch("Button Fire");
		Program.Wait(1.5f);
		Assert.Equal(GameControl.gameState.playing, control.state);
		Assert.Equal("0:01", Shown("Timer"));
		Assert.Equal(2, Bricks());
		Assert.Equal("00000100", Shown("Score"));
		Program.Wait(4);
		Assert.Equal("LEVEL COMPLETE", Shown("Text"));
		Program.Wait(2);
		Assert.Equal(GameControl.gameState.levelselection, control.state);
		// Shows level 2's name with a record under ten seconds in place of the default 3:59, which
		// is 239 s.
		Assert.StartsWith("LEVEL SELECT\n\n''EYE''\nRECORD TIME - 0:0", Shown("Level Text"));
		Assert.False(control.levelLocked[3]);

		// The save folder is the same, so one frame, in which Start runs, loads the profile just
		// written.
		control = Program.Build();
		Program.Wait(Program.frame);
		Assert.False(control.levelLocked[3]);
		Assert.True(control.levelRecordTimerSeconds[2] < 10);

		// a profile that is not JSON leaves the defaults
		File.WriteAllText(Application.persistentDataPath + "/profile.dat", "not json");
		control = Program.Build();
		Program.Wait(Program.frame);
		Assert.True(control.levelLocked[3]);
		Assert.Equal(239f, control.levelRecordTimerSeconds[2]);
	}

	[Fact]
	public void MissedBallsCostLivesUntilGameOver () {
		ToLevelSelect();
		Play(1);
		Score score = GameObject.Find("Score").GetComponent<Score>();
		// Three rounds, with lives going 2, 1 and 0; each ball is launched with the bat moved left
		// and then right for a second each, and after the third round the game is over.
		for (int life = 2; life >= 0; life--) {
			Assert.Equal(life, score.batLives);
			Assert.Equal(0f, control.Bat.transform.position.x);
			Program.Touch("Control Left", 1);
			Program.Touch("Button Fire");
			Program.Touch("Control Right", 1);
			Program.Wait(3);
		}
		Assert.Equal(GameControl.gameState.introduction, control.state);
		Assert.Equal("\n\nGAME OVER", Shown("Text"));
		Assert.Equal(0, Bricks());
		Assert.False(control.Bat.GetComponent<Renderer>().enabled);

		// an extra life adds one up to three
		for (int i = 0; i < 4; i++) score.WinLife();
		Assert.Equal(3, score.batLives);

		// a start after a game over fades too, and the next level shows the bat again
		Program.Touch("Button Start");
		Assert.Equal(GameControl.gameState.fadeoutintroduction, control.state);
		Program.Wait(2.5f);
		Play(1);
		Assert.True(control.Bat.GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void CaughtCapsuleMakesTheBatShootBricks () {
		ToLevelSelect();
		Play(1);
		// A capsule dropped at z 2 overlaps the bat at z 0.5 once it is within 0.3 of it; that
		// takes 1.2 units, or 0.4 s at 3 units a second.
		Object.Instantiate(control.laserBatAsset, new Vector3(0, 0, 2), Quaternion.identity);
		Program.Wait(1);
		Assert.Empty(GameObject.FindGameObjectsWithTag("capsule"));
		Program.Touch("Button Fire");
		Program.Touch("Button Fire");
		Program.Wait(0.45f);
		Assert.Equal(2, Bricks());
		// The ball is below z 5, so it has not reached the bricks, whose lowest edge is at 5.75;
		// the missing brick therefore fell to a laser.
		Assert.True(GameObject.FindGameObjectWithTag("ball").transform.position.z < 5);
		Assert.Empty(GameObject.FindGameObjectsWithTag("laser"));
	}

	[Fact]
	public void LiteVersionUnlocksNoLevelPastFour () {
		// Runs one frame first, so that GameControl's Start has run before level 4 is unlocked by
		// hand.
		Program.Wait(Program.frame);
		control.levelLocked[4] = false;
		ToLevelSelect();
		Play(4);
		Program.Touch("Button Fire");
		Program.Wait(9);
		Assert.Equal(GameControl.gameState.levelselection, control.state);
		// Skip(5) passes over indices 0 to 4, so this check covers levels 5 onward.
		Assert.True(control.levelLocked.Skip(5).All(locked => locked));
		// fire was released: the next touch only moves the selection
		Program.Touch("Control Right");
		Program.Wait(0.1f);
		Assert.Equal("LEVEL SELECT\n\nLOCKED IN LITE VERSION\nRECORD TIME - ?:??", Shown("Level Text"));
	}

	[Fact]
	public void TenMinutesOnALevelEndTheGame () {
		ToLevelSelect();
		Play(1);
		Program.Touch("Button Fire");
		// Sets the timer past 600 s, so that one short wait is enough for the ten-minute limit to
		// end the game.
		GameObject.Find("Timer").GetComponent<Timer>().levelTimerSeconds = 600.5f;
		Program.Wait(0.1f);
		Assert.Equal(GameControl.gameState.introduction, control.state);
		Assert.Equal("\n\nGAME OVER", Shown("Text"));
	}
}
