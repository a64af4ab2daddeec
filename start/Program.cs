// The start program: the host's part of the game. It builds each scene that the scripts load by name out of the
// objects they look up (no scene files or art: blank clips and effects), steps the engine stand-in's frames,
// takes the player's actions from standard input, one a line, and prints what a player would see.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public const string firstScene = "start";

	public static void Main()
	{
		Console.Write(Start());
		for (string line; (line = Console.ReadLine()) != null;)
			Console.Write(Act(line));
	}

	/// <summary>Registers the scenes and loads the first one; returns what the player sees.</summary>
	public static string Start()
	{
		Engine.scenes[firstScene] = () => new GameObject("Social").AddComponent<StartSocial>();
		Engine.scenes["scene0"] = BuildMenu;
		Engine.scenes["scene1"] = BuildRound;
		Engine.scenes["scene2"] = BuildYourScore;
		Engine.scenes["scene3"] = () => Button("Home");
		Engine.Load(firstScene);
		return Report();
	}

	/// <summary>Acts on one line of input: wait SECONDS, press OBJECT METHOD or click OBJECT.</summary>
	public static string Act(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
		if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
			Engine.Run(seconds);
		else if (words.Length == 3 && words[0] == "press" && target != null)
		{
			target.SendMessage(words[2]);
			Engine.Frame();
		}
		else if (words.Length == 2 && words[0] == "click" && target != null)
			Engine.Click(target);
		else
			Engine.Record("cannot act on: " + line);
		return Report();
	}

	/// <summary>The loaded scene, its main camera, each active label, the aliens and what played, was shown or logged since the last report.</summary>
	static string Report()
	{
		StringBuilder report = new StringBuilder($"scene {Engine.loadedScene}\n");
		if (Camera.main != null)
			report.Append($"  camera {Camera.main.gameObject.name}\n");
		foreach (Text label in Engine.Objects().Select(o => o.GetComponent<Text>()).Where(t => t != null))
			report.Append($"  label {label.gameObject.name}: {label.text}\n");
		foreach (GameObject alien in Engine.Objects().Where(o => o.tag == "Alien"))
			report.Append($"  alien {alien.name} at {alien.transform.position}\n");
		foreach (IGrouping<string, string> same in Engine.record.GroupBy(e => e))
			report.Append(same.Count() > 1 ? $"  {same.Key} (x{same.Count()})\n" : $"  {same.Key}\n");
		Engine.record.Clear();
		return report.ToString();
	}

	static void BuildMenu()
	{
		GameObject panel = Label("Leaderboard", "Leaderboard");
		panel.AddComponent<LeaderBoard>();
		panel.SetActive(false);
		Button("Menu").Leaderboard = panel;
	}

	static void BuildRound()
	{
		Vector3 eye = new Vector3(-36.5f, 1.8f, 0), respawn = new Vector3(-36.5f, 328.3f, 145.2f);
		CameraAt("321Camera", eye, Vector3.forward);
		CameraAt("FirstPersonCharacter", eye, respawn - eye);
		Label("ScoreText", "0");
		Label("SecondsText", "30");
		Label("BigSecondsText", "3");
		Label("BigSecondsBacking", "");
		GameObject gun = Thing("Gun", eye);
		gun.AddComponent<AudioSource>();
		Shoot shoot = gun.AddComponent<Shoot>();
		shoot.soundClip = Clip("shot");
		shoot.impactClip = Clip("impact");
		shoot.smallBell = Clip("smallBell");
		shoot.largeBell = Clip("largeBell");
		shoot.myParticles = Thing("MuzzleFlash", eye).AddComponent<ParticleSystem>();
		shoot.mySmoke = Thing("Smoke", eye).AddComponent<ParticleSystem>();
		shoot.par = Template("AlienSparks", 0.5f);
		shoot.par2 = Template("LandDust", 0.5f);
		shoot.par3 = Template("WaterSpray", 0.5f);
		GameObject fire = Thing("FireButton", eye + new Vector3(0, -1, -1));
		fire.AddComponent<AudioSource>();
		fire.AddComponent<Collider>();
		ShootFromButton button = fire.AddComponent<ShootFromButton>();
		button.soundClip = shoot.soundClip;
		button.myParticles = shoot.myParticles;
		button.mySmoke = shoot.mySmoke;
		button.par = shoot.par;
		button.par2 = shoot.par2;
		button.par3 = shoot.par3;
		Transform bigSplash = Template("BigSplash", 1f);
		Alien<EnemyDamage>("Alien", respawn, bigSplash);
		Alien<EnemyDamage10>("Alien10", respawn, bigSplash);
		GameObject land = Surface("Land", new Vector3(-36.5f, -100, 145.2f));
		land.AddComponent<AudioSource>();
		BulletImpact impact = land.AddComponent<BulletImpact>();
		impact.bulletImpact = Thing("AlienImpact", new Vector3(-36.5f, 0, 145.2f)).AddComponent<ParticleSystem>();
		impact.bulletImpactSound = Clip("bulletImpact");
		Surface("Water", new Vector3(-36.5f, -100, -250));
	}

	/// <summary>An alien at its class's respawn point, still until shot down.</summary>
	static void Alien<T>(string name, Vector3 point, Transform bigSplash) where T : Component, new()
	{
		GameObject alien = Thing(name, point, "Alien");
		alien.AddComponent<AudioSource>();
		alien.AddComponent<Rigidbody>();
		alien.AddComponent<Collider>().radius = 2;
		dynamic enemy = alien.AddComponent<T>();
		enemy.bigSplash = bigSplash;
		enemy.splashClip = Clip("splash");
		enemy.dieClip = Clip("die");
	}

	/// <summary>Ground or sea: a large sphere whose top is at height 0.</summary>
	static GameObject Surface(string name, Vector3 centre)
	{
		GameObject surface = Thing(name, centre, name);
		surface.AddComponent<Collider>().radius = 100;
		return surface;
	}

	static void BuildYourScore()
	{
		Label("FinalScoreText", "");
		Label("HighestScoreText", "");
		new GameObject("YourScore").AddComponent<FinalScore>();
		Button("Home");
	}

	static GameObject Thing(string name, Vector3 position, string tag = "Untagged")
	{
		GameObject thing = new GameObject(name) { tag = tag };
		thing.transform.position = position;
		return thing;
	}

	static void CameraAt(string name, Vector3 position, Vector3 forward) =>
		Thing(name, position, "MainCamera").AddComponent<Camera>().transform.rotation = Quaternion.LookRotation(forward);

	static GameObject Label(string name, string text)
	{
		GameObject label = new GameObject(name);
		label.AddComponent<Text>().text = text;
		return label;
	}

	static BeginButtonPress Button(string name)
	{
		GameObject button = new GameObject(name);
		button.AddComponent<AudioSource>();
		BeginButtonPress press = button.AddComponent<BeginButtonPress>();
		press.soundClip = Clip("click");
		return press;
	}

	static AudioClip Clip(string name) => new AudioClip { name = name };

	/// <summary>An effect kept out of play, removed by AutoDestroy once copied in.</summary>
	static Transform Template(string name, float seconds)
	{
		GameObject effect = new GameObject(name);
		effect.AddComponent<AutoDestroy>().time = seconds;
		Engine.MakeTemplate(effect);
		return effect.transform;
	}
}
