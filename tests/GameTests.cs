// The jobs of the game, played through the start program's scenes and input, one test a job.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>Starts the game and lets the first scene sign in, which opens the menu.</summary>
	static void ToMenu()
	{
		Program.Start();
		Program.Act("wait 0.1");
	}

	static Text Label(string name) => (Text)GameObject.Find(name).GetComponent(typeof(Text));

	[Fact]
	public void SignInOpensTheMenuAndARefusalStays()
	{
		Assert.Contains("log Authenticated, checking achievements", Program.Start() + Program.Act("wait 0.1"));
		Assert.Equal("scene0", Engine.loadedScene);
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
		Assert.Equal("321Camera", Camera.main.gameObject.name);
		intro = Program.Act("wait 0.2");
		Assert.Contains("sound largeBell", intro);
		Assert.Equal("FirstPersonCharacter", Camera.main.gameObject.name);
		Assert.Null(GameObject.Find("321Camera"));
		Assert.Null(GameObject.Find("BigSecondsBacking"));
		Assert.Equal("30", Label("SecondsText").text);
		Label("ScoreText").text = "70";
		Assert.DoesNotContain("sound smallBell", Program.Act("wait 24.9"));
		Assert.Equal("6", Label("SecondsText").text);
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
}
