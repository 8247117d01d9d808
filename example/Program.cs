/*
 * Reads an optional scene name and a WIDTHxHEIGHT size from the arguments, opens prefs from the
 * file named in PLAYERPREFS or PlayerPrefs.txt, and loads the scene. It then treats each input
 * line as frames to run, a dump of the active objects, or a message to a named object.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The engine player's part: loads a scene, then reads "wait SECONDS", "show" and taps
/// ("OBJECT MESSAGE") from standard input until it ends or the game quits.
/// </summary>
public static class Program {

	public static void Main (string[] args) {
		if (args.Length > 1) {
			string[] size = args[1].Split('x');
			// For "1280x720" the width is 1280 and the height 720.
			Screen.currentResolution = new Resolution { width = int.Parse(size[0]), height = int.Parse(size[1]) };
		}
		PlayerPrefs.Open(Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt");
		Scenes.Load(args.Length > 0 ? args[0] : "Menu");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 2 && words[0] == "wait") {
				Scenes.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
			} else if (words.Length == 1 && words[0] == "show") {
				Show();
			} else if (words.Length == 2) {
				GameObject target = GameObject.Find(words[0]);
				// Find sees only active objects, so an inactive object is also reported as
				// missing.
				if (target == null) Console.WriteLine("no object " + words[0]);
				else target.SendMessage(words[1]);
			}
		}
		if (Engine.quit) Console.WriteLine("quit");
	}

	static void Show () {
		foreach (GameObject o in Engine.objects) {
			if (!o.activeInHierarchy) continue;
			Vector3 p = o.transform.position;
			string line = o.name + " (" + Number(p.x) + ", " + Number(p.y) + ", " + Number(p.z) + ")";
			UILabel label = o.GetComponent<UILabel>();
			if (label != null) line += " text=\"" + label.text + "\"";
			UISlider slider = o.GetComponent<UISlider>();
			if (slider != null) line += " value=" + Number(slider.sliderValue);
			Console.WriteLine(line);
		}
	}

	static string Number (float f) {
		// Gives up to two decimals with trailing zeros dropped and a point in any locale: 2.5f
		// gives "2.5" and 3f gives "3".
		return f.ToString("0.##", CultureInfo.InvariantCulture);
	}
}
