using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The start: sets up the engine stand-in, loads build scene 0 as the engine does, runs the player
// loop and turns typed lines on standard input into input:
//   click X Y | rclick X Y | tap X Y   a left click, right click or touch at a screen point
//   key NAME                           a key (Escape, Return, Space, M, the arrows)
//   press NAME                         a left click on the named control (a list entry: its text or hover name)
//   type NAME TEXT                     typing TEXT into the named field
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
			case "press": Press(string.Join(" ", word.Skip(1))); break;
			case "type": Type(word[1], string.Join(" ", word.Skip(2))); break;
			case "event": Send(word[1], word[2], word.Length > 3 ? word[3] : null); break;
			case "wait": Engine.RunSeconds(Number(word[1])); return;
			case "quit": Application.Quit(); return;
			default: throw new FormatException();
		}
		Engine.Step();
		ShowText();
	}

	// A left click on a named control as the event system delivers it: the press selects it when
	// it is interactable, then OnPointerClick goes to its enabled handlers, which do nothing when
	// not interactable; what one throws is logged. The entries of a list share one name: an entry
	// is named by the text it shows or its hover name.
	public static bool Press(string name)
	{
		GameObject go = GameObject.Find(name) ?? UnityEngine.Object.FindObjectsOfType<NCGUIGenericUIListElement>()
			.Where(e => e.HoverString == name || (e.GetComponent<Text>() != null && e.GetComponent<Text>().text == name)).Select(e => e.gameObject).FirstOrDefault();
		IPointerClickHandler[] handlers = go ? go.GetComponents<IPointerClickHandler>().Where(h => ((Behaviour)h).isActiveAndEnabled).ToArray() : new IPointerClickHandler[0];
		if (handlers.Length == 0) { Console.WriteLine("Nothing to press: " + name); return false; }
		Selectable selectable = go.GetComponent<Selectable>();
		if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(selectable != null && selectable.isActiveAndEnabled && selectable.IsInteractable() ? go : null);
		var click = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left };
		foreach (IPointerClickHandler handler in handlers)
			try { handler.OnPointerClick(click); } catch (Exception e) { Debug.LogException(e); }
		return true;
	}

	// Typing into a named field: a click selects its text, then each key replaces the selection or
	// adds its character, a frame apart, so that the field's code sees each change.
	public static bool Type(string name, string text)
	{
		GameObject go = GameObject.Find(name);
		InputField field = go ? go.GetComponent<InputField>() : null;
		if (field == null || !field.isActiveAndEnabled || !field.interactable) { Console.WriteLine("No field to type in: " + name); return false; }
		for (int i = 0; i < text.Length; i++)
		{
			field.text = (i == 0 ? "" : field.text) + text[i];
			Engine.Step();
		}
		return true;
	}

	public static void Send(string name, string method, string argument)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) { Console.WriteLine("No object: " + name); return; }
		// A switched-off animator plays nothing, so it sends no event.
		Animator animator = go.GetComponent<Animator>();
		if (animator != null && !animator.enabled) { Console.WriteLine("Animator off: " + name); return; }
		if (argument == null) { go.SendMessage(method); return; }
		// The argument takes the receiving method's parameter type, as an animation event's does.
		Type type = go.GetComponents<MonoBehaviour>().SelectMany(b => b.GetType().GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance))
			.Where(m => m.Name == method && m.GetParameters().Length == 1).Select(m => m.GetParameters()[0].ParameterType).FirstOrDefault() ?? typeof(string);
		go.SendMessage(method, Convert.ChangeType(argument, type, CultureInfo.InvariantCulture));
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
