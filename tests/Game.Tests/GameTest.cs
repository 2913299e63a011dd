using System;
using System.IO;
using GameDataEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts on a fresh engine, the data file as shipped, no PlayerPrefs and an
/// unpaid store; scenes are built by play/ as the game runs them.</summary>
public abstract class GameTest {
	static GameTest () {
		SceneManager.sceneLoaded += (scene, mode) => Scenes.Build (scene.name);
	}

	protected GameTest () {
		EngineLoop.Reset ();
		PlayerPrefs.DeleteAll ();
		GDEDataManager.Init ("gde_data");
		SDKManager.Instance ().answerPaid = false;
		CrossPlatformInputManager.SetAxis ("Horizontal", 0f);
		CrossPlatformInputManager.SetAxis ("Vertical", 0f);
	}

	protected static GDEUserDataData User { get { return Main.Sington ().GetUserData (); } }

	protected static void Load (string scene) {
		SceneManager.LoadScene (scene);
		Run (Program.Step);
	}

	protected static void Run (float seconds) {
		for (float t = 0f; t < seconds - 1e-4f; t += Program.Step) EngineLoop.Frame (Program.Step);
	}

	protected static T Find<T> () where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T> (); }

	protected static T Get<T> (string name) { return GameObject.Find (name).GetComponent<T> (); }

	/// <summary>What the action writes to the log.</summary>
	protected static string Log (Action action) {
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter ();
		Console.SetOut (log);
		try {
			action ();
		} finally {
			Console.SetOut (console);
		}
		return log.ToString ();
	}

	protected static float Scale (string name) { return GameObject.Find (name).transform.localScale.x; }
}
