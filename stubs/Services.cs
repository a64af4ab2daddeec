// Stand-in for the Unity engine's services that the scripts call: time, level loading, saved preferences, the log,
// the screen, sound, particles and cameras. Nothing is heard or drawn here: what plays or is logged goes into
// Engine.record, which the start program prints.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time => (float)Engine.time;
		public static float deltaTime => (float)Engine.step;
	}

	public static class Application
	{
		/// <summary>The level loads at the end of this frame; the caller goes on until then.</summary>
		public static void LoadLevel(string name) => Engine.levelToLoad = name;
	}

	/// <summary>Kept for the run; a missing key reads 0.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key) => values.GetValueOrDefault(key);

		public static void SetInt(string key, int value) => values[key] = value;
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Record("log " + message);

		public static void DrawRay(Vector3 start, Vector3 dir, Color color)
		{
		}
	}

	public static class Screen
	{
		public static int width => 1280;
		public static int height => 720;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void PlayOneShot(AudioClip clip) => Engine.Record("sound " + clip.name);

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) =>
			Engine.Record($"sound {clip.name} at {position}");
	}

	public class ParticleSystem : Component
	{
		public void Play() => Engine.Record("effect " + gameObject.name);
	}

	public class Camera : Behaviour
	{
		/// <summary>The enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main => Engine.Objects().Where(o => o.tag == "MainCamera")
			.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		/// <summary>The scripts only ask for the screen's centre: the ray along the camera's forward.</summary>
		public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, transform.TransformDirection(Vector3.forward));
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		string shown;

		public string text
		{
			get => shown;
			set
			{
				shown = value;
				if (gameObject.awake)
					Engine.Record($"{gameObject.name} shows {value}");
			}
		}
	}
}

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		/// <summary>The text's integer; text that is not one is an error.</summary>
		public static int parseInt(string value) => int.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
	}
}
