using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// Starts the game as the engine would: scene 0, then the frame loop, driven by typed commands (see README).
public static class Program
{
	const float Step = 1 / 30f;
	const int Finger = 1;

	public static void Main()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Host.SetScreen(800, 480);
		Host.sceneBuilder = Scenes.Build;
		Host.Reset("game.prefs", Environment.TickCount);
		Host.Load("0");
		Host.Frame(Step);
		Console.WriteLine(Show());
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0) continue;
			if (!Do(line)) Console.WriteLine("? " + line);
			Console.WriteLine(Show());
		}
	}

	/// <summary>One typed command: the player's tap, key, touch, fire button or wait.</summary>
	public static bool Do(string line)
	{
		string[] words = line.Trim().Split(' ');
		string rest = line.Trim().Substring(words[0].Length).Trim();
		int n;
		switch (words[0])
		{
			case "tap":
				// A last number is N only where no button's text starts with the whole rest.
				if (Host.Tap(rest)) break;
				if (words.Length > 2 && int.TryParse(words[words.Length - 1], out n) && Host.Tap(rest.Substring(0, rest.LastIndexOf(' ')), n)) break;
				return false;
			case "back":
				Host.Release(KeyCode.Escape);
				break;
			case "stick":
				Vector2 centre = new Vector2(Scenes.Pad.x + Scenes.Pad.width / 2, Scenes.Pad.y + Scenes.Pad.height / 2);
				if (words.Length < 3) return false;
				if (Input.touchCount == 0)
				{
					Host.TouchDown(Finger, centre);
					Host.Frame(Step);
				}
				Host.TouchMove(Finger, centre + new Vector2(float.Parse(words[1]) * Scenes.Pad.width / 2, float.Parse(words[2]) * Scenes.Pad.height / 2));
				break;
			case "lift":
				Host.TouchUp(Finger);
				break;
			case "fire":
			case "cease":
				GameObject player = GameObject.Find("Player");
				if (player == null || (rest != "gun" && rest != "rocket" && rest != "bomb")) return false;
				player.SendMessage("Shoot" + char.ToUpper(rest[0]) + rest.Substring(1) + (words[0] == "cease" ? "Stop" : ""), null, SendMessageOptions.RequireReceiver);
				break;
			case "wait":
				Host.Run(float.Parse(rest));
				return true;
			default:
				return false;
		}
		// One frame for the action to land, one more to show what it did.
		Host.Frame(Step);
		Host.Frame(Step);
		return true;
	}

	/// <summary>The screen (the last GUI pass, an item a line) and one line on the world.</summary>
	public static string Show()
	{
		List<string> lines = new List<string>();
		foreach (GuiItem item in Host.screen) lines.Add("  " + item);
		SortedDictionary<string, int> live = new SortedDictionary<string, int>();
		foreach (GameObject o in Host.objects)
		{
			int count;
			if (o.name.EndsWith("(Clone)")) live[o.name] = live.TryGetValue(o.name, out count) ? count + 1 : 1;
		}
		GameObject plane = GameObject.Find("Player");
		string world = "world: scene " + Host.scene + (plane == null ? "" : ", plane " + plane.transform.position);
		foreach (KeyValuePair<string, int> kv in live) world += ", " + kv.Key + " " + kv.Value;
		lines.Add(world);
		return string.Join("\n", lines);
	}
}
