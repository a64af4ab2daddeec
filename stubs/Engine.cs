// Stand-in for the Unity engine's player loop and scene loading: the start program registers a builder for each
// scene name and steps frames; the engine sends the scripts their messages (Main, Start, Update), runs invokes,
// coroutines, the physics step and delayed destroys, loads levels at the end of a frame, and keeps a record of what was played,
// shown or logged, since no sound card or screen is here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Seconds of game time per frame.</summary>
		public const double step = 0.02;

		/// <summary>The builders of the scenes, by the names that Application.LoadLevel takes.</summary>
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		/// <summary>What was played, shown or logged, oldest first; the start program prints and clears it.</summary>
		public static readonly List<string> record = new List<string>();

		public static string loadedScene { get; private set; }

		internal static List<GameObject> scene = new List<GameObject>();
		internal static bool building;
		internal static double time;
		internal static string levelToLoad;
		static readonly List<(GameObject obj, double at)> destroys = new List<(GameObject, double)>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, double at)> routines = new List<(MonoBehaviour, IEnumerator, double)>();

		class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public double next;
			public float rate;
		}

		public static void Record(string what) => record.Add(what);

		/// <summary>The active objects in play in the loaded scene.</summary>
		public static GameObject[] Objects() => scene.Where(o => o.active).ToArray();

		/// <summary>Keeps a template (prefab) out of play: not found, not updated; Instantiate copies it in.</summary>
		public static void MakeTemplate(GameObject template) => scene.Remove(template);

		/// <summary>Replaces the scene's objects with those of the named scene's builder, then runs their Main.</summary>
		public static void Load(string name)
		{
			scene = new List<GameObject>();
			destroys.Clear();
			invokes.Clear();
			routines.Clear();
			levelToLoad = null;
			loadedScene = name;
			building = true;
			scenes[name]();
			building = false;
			foreach (GameObject o in Objects())
				Awake(o);
		}

		public static void Run(float seconds)
		{
			for (int frames = (int)Math.Round(seconds / step); frames > 0; frames--)
				Frame();
		}

		public static void Frame()
		{
			time += step;
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
			{
				behaviour.started = true;
				if (Call(behaviour, "Start") is IEnumerator routine)
					Resume(behaviour, routine);
			}
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started))
				Call(behaviour, "Update");
			foreach (Invocation invocation in invokes.ToArray())
				if (invokes.Contains(invocation) && Due(invocation.next) && invocation.owner.gameObject.active)
				{
					invocation.next += invocation.rate;
					Call(invocation.owner, invocation.method);
				}
			foreach (var waiting in routines.ToArray())
				if (Due(waiting.at) && waiting.owner.gameObject.active)
				{
					routines.Remove(waiting);
					Resume(waiting.owner, waiting.routine);
				}
			Physics.Step();
			foreach (var due in destroys.Where(d => Due(d.at)).ToArray())
			{
				destroys.Remove(due);
				scene.Remove(due.obj);
			}
			if (levelToLoad != null)
				Load(levelToLoad);
		}

		/// <summary>A mouse click on the object: the button is held for a frame and the object gets OnMouseDown.</summary>
		public static void Click(GameObject target)
		{
			Input.mouseHeld = true;
			target.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
			Frame();
			Input.mouseHeld = false;
		}

		/// <summary>Whether a time has come, allowing for the rounding of summed frame steps.</summary>
		static bool Due(double at) => at <= time + 1e-6;

		static MonoBehaviour[] Behaviours() => Objects().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();

		static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		internal static void Awake(GameObject o)
		{
			if (o.awake || !o.active)
				return;
			o.awake = true;
			foreach (MonoBehaviour behaviour in o.components.OfType<MonoBehaviour>().ToArray())
				Call(behaviour, "Main");
		}

		internal static void Destroy(GameObject o, float t) => destroys.Add((o, time + t));

		internal static void InvokeRepeating(MonoBehaviour owner, string method, float delay, float rate) =>
			invokes.Add(new Invocation { owner = owner, method = method, next = time + delay, rate = rate });

		internal static void CancelInvoke(MonoBehaviour owner, string method) =>
			invokes.RemoveAll(i => i.owner == owner && i.method == method);

		internal static MethodInfo Handler(Component target, string message) =>
			target.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

		/// <summary>Sends a message by name, as the engine does: nothing happens when the target has no such method.</summary>
		internal static object Call(Component target, string message, object value = null)
		{
			MethodInfo method = Handler(target, message);
			object[] arguments = method?.GetParameters().Length > 0 ? new[] { value } : null;
			return method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, arguments, null);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}
}
