// The start: does the engine's part (see Scenes.cs) and reads typed commands, one a line:
// "Target.Method [arg]", "wait S" and "screen".
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {
	public const float Step = 0.02f;

	static void Main () {
		SceneManager.sceneLoaded += (scene, mode) => Scenes.Build (scene.name);
		SceneManager.LoadScene ("Cover");
		EngineLoop.Frame (Step);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Console.WriteLine ("> " + line);
			Command (line);
		}
	}

	public static void Command (string line) {
		string[] words = line.Split (new [] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		if (words [0] == "wait") {
			int frames = (int)Math.Round (float.Parse (words [1], CultureInfo.InvariantCulture) / Step);
			for (int i = 0; i < frames; i++) EngineLoop.Frame (Step);
		} else if (words [0] == "screen") {
			Console.WriteLine ("Scene: " + SceneManager.GetActiveScene ().name);
			foreach (GameObject go in EngineLoop.Objects)
				if (go.activeInHierarchy && go.GetComponent<Text> () != null) Console.WriteLine ("  " + go.name + ": " + go.GetComponent<Text> ().text);
		} else {
			Call (words [0], words.Length > 1 ? words [1] : null);
		}
	}

	/// <summary>Calls Target.Method, as the tap or engine event would: Target names a component's
	/// type (the first one answers) or an object (each of its behaviours with the method answers, as
	/// SendMessage does); arg is a number, true/false, a word, or an object's name.</summary>
	static void Call (string command, string arg) {
		int dot = command.LastIndexOf ('.');
		string target = dot < 0 ? command : command.Substring (0, dot), name = command.Substring (dot + 1);
		foreach (GameObject go in EngineLoop.Objects.OrderBy (g => !g.activeInHierarchy)) {
			bool answered = false;
			foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour> ()) {
				MethodInfo m = b.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault (x => x.Name == name && x.GetParameters ().Length == (arg == null ? 0 : 1));
				if (m == null || go.name != target && b.GetType ().Name != target) continue;
				try {
					m.Invoke (b, arg == null ? null : new [] { Arg (arg, m.GetParameters () [0].ParameterType, go) });
				} catch (TargetInvocationException e) {
					Console.WriteLine (e.InnerException);
				}
				if (go.name != target) return;
				answered = true;
			}
			if (answered) return;
		}
		Console.WriteLine ("Nothing here answers " + command);
	}

	/// <summary>An object's name gives that object, its component of the type, or (for a Collision)
	/// its hit on the target: one contact at its position, the normal from it toward the target,
	/// relativeVelocity its Rigidbody's velocity less the target's.</summary>
	static object Arg (string arg, Type type, GameObject target) {
		if (type == typeof (string)) return arg;
		if (type.IsPrimitive) return Convert.ChangeType (arg, type, CultureInfo.InvariantCulture);
		GameObject go = EngineLoop.Objects.First (g => g.name == arg);
		if (type != typeof (Collision)) return type == typeof (GameObject) ? go : go.GetComponent (type);
		Rigidbody ours = target.GetComponent<Rigidbody> (), theirs = go.GetComponent<Rigidbody> ();
		return new Collision {
			contacts = new [] { new ContactPoint { point = go.transform.position, normal = (target.transform.position - go.transform.position).normalized } },
			relativeVelocity = (theirs ? theirs.velocity : Vector3.zero) - (ours ? ours.velocity : Vector3.zero)
		};
	}
}
