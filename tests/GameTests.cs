// The jobs of the game, played through the start program's scenes and input, one test a job.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests drive static state that lasts between tests in a run: Engine, the Physics touching
/// set, PlayerPrefs and Social.refuseSignIn. This is why the assembly attribute runs the tests one
/// at a time and each test calls Program.Start and sets the prefs it reads.
/// </summary>
public class GameTests
{
	/// <summary>Starts the game and lets the first scene sign in, which opens the menu.</summary>
	static void ToMenu()
	{
		Program.Start();
		// 0.1 s is five 0.02 s frames, which gives the sign-in time to lead to scene0; Engine
		// loads that scene at the end of a frame.
		Program.Act("wait 0.1");
	}

	/// <summary>Starts a round and lets its 3-2-1 intro end, the player camera on the alien ahead.</summary>
	static void ToRound()
	{
		ToMenu();
		Program.Act("press Menu gotoScene1");
		// 3.1 s is 155 frames, which goes past the switch to the player camera that the intro test
		// sees between 2.9 s and 3.1 s.
		Program.Act("wait 3.1");
	}

	/// <summary>
	/// Find matches the exact name, so this never returns Alien10.
	/// </summary>
	static EnemyDamage AlienAhead() => (EnemyDamage)GameObject.Find("Alien").GetComponent(typeof(EnemyDamage));

	static void AimAt(Vector3 point)
	{
		Transform eye = GameObject.Find("FirstPersonCharacter").transform;
		// ScreenPointToRay follows the main camera's forward, so turning this camera turns the
		// shots.
		eye.rotation = Quaternion.LookRotation(point - eye.position);
	}

	static Text Label(string name) => (Text)GameObject.Find(name).GetComponent(typeof(Text));

	[Fact]
	public void SignInOpensTheMenuAndARefusalStays()
	{
		// Each report clears Engine.record, so the Start and Act reports are joined to catch the
		// log line.
		Assert.Contains("log Authenticated, checking achievements", Program.Start() + Program.Act("wait 0.1"));
		Assert.Equal("scene0", Engine.loadedScene);
		// Start reloads the first scene, so this sign-in runs with the refusal set; the finally
		// block clears the static flag for later tests.
		Social.refuseSignIn = true;
		try
		{
			Assert.Contains("log Failed to authenticate", Program.Start() + Program.Act("wait 1"));
			Assert.Equal(Program.firstScene, Engine.loadedScene);
		}
		finally
		{
			Social.refuseSignIn = false;
		}
	}

	[Fact]
	public void MenuButtonsMoveBetweenScenesAndShowTheLeaderboard()
	{
		ToMenu();
		// Find only sees active objects, and the panel is built inactive.
		Assert.Null(GameObject.Find("Leaderboard"));
		Assert.Contains("sound click", Program.Act("press Menu showShareMenu"));
		Assert.NotNull(GameObject.Find("Leaderboard"));
		Program.Act("press Menu closeShareMenu");
		Assert.Null(GameObject.Find("Leaderboard"));
		Program.Act("press Menu gotoScene3");
		Assert.Equal("scene3", Engine.loadedScene);
		Program.Act("press Home gotoScene0");
		Assert.Equal("scene0", Engine.loadedScene);
		PlayerPrefs.SetInt("CurrentScore", 70);
		Assert.Contains("sound click", Program.Act("press Menu gotoScene1"));
		Assert.Equal("scene1", Engine.loadedScene);
		Assert.Equal(0, PlayerPrefs.GetInt("CurrentScore"));
	}

	[Fact]
	public void LeaderboardIsAskedForWhenThePanelFirstOpens()
	{
		ToMenu();
		Assert.DoesNotContain("leaderboard shown", Program.Act("wait 0.1"));
		Assert.Contains("leaderboard shown", Program.Act("press Menu showShareMenu"));
		Program.Act("press Menu closeShareMenu");
		// Engine.Awake runs an object's Main only on its first activation, so the second opening
		// is expected to ask for no leaderboard.
		Assert.DoesNotContain("leaderboard shown", Program.Act("press Menu showShareMenu") + Program.Act("wait 0.1"));
	}

	[Fact]
	public void RoundCountsInThenDownAndKeepsTheBestScore()
	{
		ToMenu();
		PlayerPrefs.SetInt("Score", 100);
		Program.Act("press Menu gotoScene1");
		string intro = Program.Act("wait 2.9");
		Assert.Contains("BigSecondsText shows 1", intro);
		// Both round cameras are tagged MainCamera, and Camera.main takes the first enabled one in
		// the scene.
		Assert.Equal("321Camera", Camera.main.gameObject.name);
		intro = Program.Act("wait 0.2");
		Assert.Contains("sound largeBell", intro);
		Assert.Equal("FirstPersonCharacter", Camera.main.gameObject.name);
		Assert.Null(GameObject.Find("321Camera"));
		Assert.Null(GameObject.Find("BigSecondsBacking"));
		Assert.Equal("30", Label("SecondsText").text);
		// The round is expected to save this label's score when it ends, so no hits are needed; 70
		// is below the stored best of 100, which stays.
		Label("ScoreText").text = "70";
		Assert.DoesNotContain("sound smallBell", Program.Act("wait 24.9"));
		Assert.Equal("6", Label("SecondsText").text);
		// Report groups equal record entries, so six bells show as one line with (x6).
		Assert.Contains("sound smallBell (x6)", Program.Act("wait 5.1"));
		Assert.Equal("scene2", Engine.loadedScene);
		Assert.Equal(70, PlayerPrefs.GetInt("CurrentScore"));
		Assert.Equal(100, PlayerPrefs.GetInt("Score"));

		PlayerPrefs.SetInt("Score", 60);
		Program.Act("press Home gotoScene0");
		Program.Act("press Menu gotoScene1");
		Program.Act("wait 4");
		Label("ScoreText").text = "90";
		Program.Act("wait 30");
		Assert.Equal("scene2", Engine.loadedScene);
		Assert.Equal(90, PlayerPrefs.GetInt("Score"));
		Assert.Equal(90, PlayerPrefs.GetInt("CurrentScore"));
	}

	[Fact]
	public void EffectCopiesAreRemovedOnceTheirTimeRunsOut()
	{
		ToMenu();
		Program.Act("press Menu gotoScene1");
		Shoot gun = (Shoot)GameObject.Find("Gun").GetComponent(typeof(Shoot));
		Assert.Null(GameObject.Find(gun.par.gameObject.name));
		// The copy takes the template's name and its AutoDestroy time of 0.5 s; 0.48 s (24 frames)
		// falls short of that time and 0.52 s (26 frames) goes past it.
		Object.Instantiate(gun.par, Vector3.zero, Quaternion.identity);
		Program.Act("wait 0.48");
		Assert.NotNull(GameObject.Find(gun.par.gameObject.name));
		Program.Act("wait 0.04");
		Assert.Null(GameObject.Find(gun.par.gameObject.name));
	}

	[Fact]
	public void EndScreenShowsTheRoundAndTheBestScore()
	{
		ToMenu();
		PlayerPrefs.SetInt("CurrentScore", 40);
		PlayerPrefs.SetInt("Score", 90);
		Application.LoadLevel("scene2");
		Program.Act("wait 0.1");
		Assert.Equal("40", Label("FinalScoreText").text);
		Assert.Equal("90", Label("HighestScoreText").text);
	}

	[Fact]
	public void HoldingFireHitsTheAlienAheadAtTheFireRate()
	{
		ToRound();
		Program.Act("press Gun shootAliens");
		Program.Act("wait 0.98");
		int score = int.Parse(Label("ScoreText").text);
		// 0.98 s is 49 frames, and the asserts expect 10 points a hit; for example, a score of 70
		// means 7 hits and health 15 - 7 = 8.
		Assert.InRange(score, 50, 100);
		Assert.Equal(15 - score / 10, AlienAhead().health);
		Program.Act("press Gun dontShootAliens");
		Assert.DoesNotContain("sound shot", Program.Act("wait 1"));

		// From the eye at (-36.5, 1.8, 0), this ray dips into the Land sphere short of the aliens,
		// and the ray toward z -200 dips into the Water sphere centred at z -250.
		AimAt(new Vector3(-36.5f, 0, 60));
		string land = Program.Act("press Gun shootAliens") + Program.Act("press Gun dontShootAliens");
		AimAt(new Vector3(-36.5f, 0, -200));
		string water = Program.Act("wait 0.2") + Program.Act("press Gun shootAliens") + Program.Act("press Gun dontShootAliens");
		Assert.Contains("spawned LandDust", land);
		Assert.DoesNotContain("spawned WaterSpray", land);
		Assert.Contains("spawned WaterSpray", water);
		Assert.Equal(score.ToString(), Label("ScoreText").text);
	}

	[Fact]
	public void ClickingTheFireButtonFiresOnceForOnePoint()
	{
		ToRound();
		string click = Program.Act("click FireButton");
		// The trailing newline rules out a grouped "(x2)", so the click must fire exactly once.
		Assert.Contains("  sound shot\n", click);
		Assert.Equal("1", Label("ScoreText").text);
		Assert.Equal(14, AlienAhead().health);
		Assert.DoesNotContain("sound shot", Program.Act("wait 1"));
	}

	[Fact]
	public void ShotDownAlienFallsLandsForPointsAndComesBack()
	{
		ToRound();
		EnemyDamage alien = AlienAhead();
		Rigidbody body = alien.GetComponent<Rigidbody>();
		Vector3 point = alien.transform.position;
		string fall = Program.Act("press Gun shootAliens");
		while (alien.health > 0)
			fall += Program.Act("wait 0.02");
		fall += Program.Act("press Gun dontShootAliens");
		Assert.Equal("150", Label("ScoreText").text);
		fall += Program.Act("wait 1");
		Assert.True(body.useGravity);
		Assert.Single(fall.Split('\n'), line => line.Contains("sound die"));
		// Under gravity with 0.02 s steps, a body falls about 5.0 m in 50 frames.
		Assert.True(alien.transform.position.y < point.y - 4);
		string landing = Program.Act("wait 9");
		// A fall from height 328.3 takes about 8.2 s, within the 10 s waited. The expected place
		// is Land's top straight below, which is the contact point Physics gives for a body
		// directly over Land's centre.
		Assert.Contains("sound splash at (-36.5, 0.0, 145.2)", landing);
		Assert.Contains("spawned BigSplash", landing);
		Assert.Equal("650", Label("ScoreText").text);
		// Vector3.ToString rounds to one decimal, so comparing the strings tolerates float error.
		Assert.Equal(point.ToString(), alien.transform.position.ToString());
		Assert.False(body.useGravity);
		Assert.Equal(Vector3.zero.ToString(), body.velocity.ToString());
		Assert.Equal(15, alien.health);

		GameObject.Find("Alien10").SendMessage("ApplyDamage", 15, SendMessageOptions.RequireReceiver);
		Program.Act("wait 10");
		Assert.Equal("700", Label("ScoreText").text);
	}

	[Fact]
	public void ImpactPlaysOnlyForAliens()
	{
		ToRound();
		foreach (string tag in new[] { "Untagged", "Alien" })
		{
			GameObject rock = new GameObject("Rock") { tag = tag };
			rock.transform.position = new Vector3(-36.5f, 3, 145.2f);
			rock.AddComponent<Collider>();
			rock.AddComponent<Rigidbody>().useGravity = true;
			// The rock's radius of 0.5 meets Land's top once its centre drops below 0.5, about 0.7
			// s into the fall from 3.
			string landing = Program.Act("wait 1");
			Assert.Equal(tag == "Alien", landing.Contains("sound bulletImpact") && landing.Contains("effect AlienImpact"));
			Object.Destroy(rock);
		}
	}
}
