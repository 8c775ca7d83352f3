/*
 * Runs the game as a text loop, one command per line from standard input until input ends. Start
 * seeds the random numbers, forgets the printed HUD texts, hands the engine the scene builder and
 * the page callback, then loads the intro. Command dispatches each line, and numeric lines go to
 * Run, which sets the input, steps the frames and prints each HUD text that changed. Page prints
 * every page call and keeps the target of an initAPI eval for the later login command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

// The host's part: builds the scenes, feeds keys and mouse frame by frame, shows the HUD and plays the page.
public static class Host
{
	static readonly Dictionary<string, string> shown = new Dictionary<string, string>();
	static string apiObject, apiCallback;

	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
			Command(line);
	}

	public static void Start()
	{
		UnityEngine.Random.InitState(1);
		shown.Clear();
		Engine.BuildScene = Scenes.Build;
		Engine.Page = Page;
		// LoadLevel builds the scene through Engine.BuildScene, so both hooks above must be set
		// before it.
		Application.LoadLevel(0);
	}

	// The stand-in page: it prints each call and remembers whom Kongregate's initAPI is to answer.
	static void Page(string function, object[] args)
	{
		Console.WriteLine("page: " + function + "(" + string.Join(", ", args) + ")");
		// Only eval calls are searched. From "initAPI('Kongregate', 'OnKongregateAPILoaded')" the
		// groups give the object Kongregate and the method OnKongregateAPILoaded.
		Match init = Regex.Match(function == "eval" ? (string)args[0] : "", @"initAPI\('(.*?)', '(.*?)'\)");
		if (init.Success)
		{
			apiObject = init.Groups[1].Value;
			apiCallback = init.Groups[2].Value;
		}
	}

	public static void Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		// login passes what follows the word, such as "7|ann|tok", to that method. submit takes
		// the last word as the value and the words between as the name, so "submit Time Survived
		// 30" gives "Time Survived" and 30.
		if (words[0] == "click")
			UnityEngine.Object.FindObjectsOfType<IntroControl>().FirstOrDefault()?.StartGame(1);
		else if (words[0] == "login" && apiObject != null)
			GameObject.Find(apiObject)?.SendMessage(apiCallback, line.Trim().Substring(5).Trim());
		else if (words[0] == "login")
			Console.WriteLine("page: no initAPI call to answer");
		else if (words[0] == "submit" && words.Length > 2 && int.TryParse(words[^1], out int value))
			UnityEngine.Object.FindObjectsOfType<KongAPILoad.KongregateAPI>().FirstOrDefault()?.Submit(string.Join(" ", words[1..^1]), value);
		else if (words[0] == "show")
			Show();
		else if (int.TryParse(words[0], out int frames))
			Run(frames, words.Skip(1).ToList());
		else
			Console.WriteLine("unknown command: " + line);
	}

	// N frames holding the given keys; "fire" holds Fire1 and "mouse X Y" moves the mouse.
	static void Run(int frames, List<string> words)
	{
		// "20 fire mouse 600 300" sets the mouse to (600, 300) and leaves the keys [Fire1]. A
		// missing or non-numeric coordinate throws.
		int mouse = words.IndexOf("mouse");
		if (mouse >= 0)
		{
			Input.mousePosition = new Vector3(float.Parse(words[mouse + 1]), float.Parse(words[mouse + 2]), 0);
			words.RemoveRange(mouse, 3);
		}
		List<string> keys = words.Select(w => w == "fire" ? "Fire1" : w).ToList();
		for (int i = 0; i < frames; i++)
		{
			// Keys count as newly pressed only on the first frame, so "30 m" is a single press
			// held for 30 frames.
			Input.Set(keys, i == 0);
			Engine.Step();
			foreach (Text hud in UnityEngine.Object.FindObjectsOfType<Text>())
			{
				if (hud.text != shown.GetValueOrDefault(hud.name, ""))
					Console.WriteLine(Time.frameCount + " " + hud.name + ": " + hud.text);
				shown[hud.name] = hud.text;
			}
		}
	}

	static void Show()
	{
		foreach (GameObject g in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Select(s => s.gameObject).Distinct())
			Console.WriteLine(g.name + " [" + g.tag + "] at " + g.transform.position + " facing " + g.transform.forward);
		Console.WriteLine("volume " + AudioListener.volume);
	}
}
