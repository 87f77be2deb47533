using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The start: sets up the engine stand-in, loads build scene 0 as the engine does, runs the player
// loop and turns typed lines on standard input into input:
//   click X Y | rclick X Y | tap X Y   a left click, right click or touch at a screen point
//   key NAME                           a key (Escape, Return, Space, M, the arrows)
//   press NAME                         the named object's button, as a click on it does
//   event NAME METHOD [ARG]            an animation event: the message sent to the named object (not while its animator is off)
//   wait SECONDS                       let the game run
//   quit
// It prints what the game logs and the text it shows. Options: --save DIR (the save folder),
// --web DIR (the folder that serves the game's downloads).
public static class Program
{
	public static int Main(string[] args)
	{
		Engine.Reset();
		int save = Array.IndexOf(args, "--save");
		if (save >= 0 && save + 1 < args.Length) Engine.PersistentDataPath = args[save + 1];
		// No run asks the hosts the game names: an http(s) address is read from DIR/<host>/<path>
		// (--web DIR); without the option it fails, as with no network.
		int web = Array.IndexOf(args, "--web");
		string webFolder = web >= 0 && web + 1 < args.Length ? args[web + 1] : null;
		WWW.Redirect = url => webFolder == null ? "no network/" + url : System.IO.Path.Combine(webFolder, new Uri(url).Host + new Uri(url).AbsolutePath);
		Engine.LogSink = Console.WriteLine;
		Scenes.Start();
		Engine.RunSeconds(1f);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string[] word = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (word.Length == 0 || word[0].StartsWith("#")) continue;
			try { Run(word); }
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) { Console.WriteLine("? " + line); }
		}
		// The end of input closes the game as closing its window would.
		Application.Quit();
		return 0;
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public static void Run(string[] word)
	{
		switch (word[0])
		{
			case "click": Engine.Click(new Vector2(Number(word[1]), Number(word[2])), 0); break;
			case "rclick": Engine.Click(new Vector2(Number(word[1]), Number(word[2])), 1); break;
			case "tap": Engine.BeginTouch(new Vector2(Number(word[1]), Number(word[2]))); Engine.Step(); Engine.EndTouch(); Engine.Step(); break;
			case "key": Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), word[1], true)); break;
			case "press": Press(word[1]); break;
			case "event": Send(word[1], word[2], word.Length > 3 ? word[3] : null); break;
			case "wait": Engine.RunSeconds(Number(word[1])); return;
			case "quit": Application.Quit(); return;
			default: throw new FormatException();
		}
		Engine.Step();
		ShowText();
	}

	// A named button's onClick, as a click on it does; a button that is switched off does nothing.
	public static bool Press(string name)
	{
		GameObject go = GameObject.Find(name);
		Button button = go ? go.GetComponent<Button>() : null;
		if (button == null || !button.enabled || !button.interactable) { Console.WriteLine("No button to press: " + name); return false; }
		button.onClick.Invoke();
		return true;
	}

	public static void Send(string name, string method, string argument)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) { Console.WriteLine("No object: " + name); return; }
		// A switched-off animator plays nothing, so it sends no event.
		Animator animator = go.GetComponent<Animator>();
		if (animator != null && !animator.enabled) { Console.WriteLine("Animator off: " + name); return; }
		if (argument == null) go.SendMessage(method);
		else go.SendMessage(method, argument);
	}

	static string shown = "";
	// Prints the text of the speech bubbles and subtitles that show now.
	static void ShowText()
	{
		string now = string.Join(" | ", UnityEngine.Object.FindObjectsOfType<Text>().Where(t => !string.IsNullOrEmpty(t.text) && t.text.Trim().Length > 0 && t.color.a > 0f).Select(t => t.text));
		if (now != shown && now.Length > 0) Console.WriteLine("Shows: " + now);
		shown = now;
	}
}
