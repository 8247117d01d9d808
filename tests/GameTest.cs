using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test with empty prefs, normal time and the output captured.</summary>
public abstract class GameTest {

	protected readonly StringWriter Out = new StringWriter();
	protected readonly StringWriter Err = new StringWriter();

	protected GameTest () {
		Console.SetOut(Out);
		Console.SetError(Err);
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1f;
		Engine.quit = false;
		Screen.currentResolution = new Resolution { width = 800, height = 480 };
	}

	protected static void Prefs (params (string key, int value)[] values) {
		foreach (var kv in values) PlayerPrefs.SetInt(kv.key, kv.value);
	}

	protected static T Get<T> (string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static void Tap (string name, string message) {
		GameObject.Find(name).SendMessage(message);
	}

	/// <summary>Output since the last call.</summary>
	protected string Said () {
		string text = Out.ToString();
		Out.GetStringBuilder().Clear();
		return text;
	}
}
