// The start: does Unity's part for the game. It registers the scene builders, loads scene 0 and steps frames, and reads
// a player's commands from a file or standard input: wait SECONDS, click TYPE|NAME.METHOD [ARG], mouse TYPE|NAME [BUTTON],
// key KEYCODE, show TYPE|NAME [VALUE], quit. For a METHOD that takes no argument, ARG picks the TYPE that shows it, as VALUE
// does for show (the bag's button of an item); BUTTON 1 is the right mouse button; of several objects of that NAME, mouse
// takes the nearest. Option --editor runs as in the Unity editor (Application.platform WindowsEditor).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program {
	public const float FrameTime = 0.05f;

	public static int Main(string[] args) {
		// Floats that Describe joins into text then print with a dot on any machine, so a show or
		// click VALUE written with a dot matches them.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		if (args.Contains("--editor")) Application.platform = RuntimePlatform.WindowsEditor;
		string file = args.FirstOrDefault(a => !a.StartsWith("--"));
		TextReader input = file == null ? Console.In : new StreamReader(file);
		Scenes.Register();
		UnityHost.LoadScene(0);
		string line;
		// quitRequested is tested before each read, so lines after a quit are never read.
		while (!UnityHost.quitRequested && (line = input.ReadLine()) != null) {
			// At most three words: the third keeps its inner spaces, so an ARG or VALUE may hold
			// spaces, while runs of spaces between words are skipped.
			string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			string error = Run(words[0], words.Length > 1 ? words[1] : null, words.Length > 2 ? words[2] : null);
			if (error != null) Console.WriteLine(error);
		}
		// Reached both when input ends and after quit.
		PlayerPrefs.Save();
		return 0;
	}

	public static string Run(string command, string what, string arg) {
		switch (command) {
			case "wait":
				if (!float.TryParse(what, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out float seconds)) return "bad seconds " + what;
				UnityHost.Run(seconds, FrameTime);
				return null;
			case "click":
				// WHAT must hold a dot. The method is the text after the last dot and the TYPE or
				// NAME is everything before it, so a NAME may contain dots.
				int dot = what.LastIndexOf('.');
				string method = what.Substring(dot + 1);
				Component[] found = UnityHost.FindComponents(what.Substring(0, dot)).ToArray();
				// ARG picks among the found components only when none of them has a one-parameter
				// method of that name; otherwise ARG is passed to the method.
				bool picks = arg != null && found.Length > 0 && !found.Any(c => c.GetType().GetMethods().Any(m => m.Name == method && m.GetParameters().Length == 1));
				// A button shown in the scene calls its method on an inactive object too, where no active one has it.
				Component button = picks ? Showing(found, arg) : found.FirstOrDefault()
					?? GameObject.Find(what.Substring(0, dot))?.GetComponents<MonoBehaviour>().FirstOrDefault(c => c.GetType().GetMethod(method) != null)
					?? UnityHost.AllComponents<Component>().FirstOrDefault(c => c.GetType().Name == what.Substring(0, dot));
				if (button == null) return "no " + what.Substring(0, dot);
				// When ARG has picked the component, it is not passed on as well.
				try { UnityHost.PressButton(button, method, picks ? null : arg); } catch (MissingMethodException e) { return e.Message; }
				UnityHost.Step(FrameTime);
				return null;
			case "mouse":
				GameObject target = OnScreen(what, true)?.gameObject ?? NearestNamed(what);
				if (target == null) return "nothing called " + what;
				// BUTTON must be an integer; int.Parse throws otherwise, unlike the checked parses
				// of the other commands.
				UnityHost.ClickOn(target, arg == null ? 0 : int.Parse(arg));
				UnityHost.Step(FrameTime);
				return null;
			case "key":
				if (!Enum.TryParse<KeyCode>(what, true, out KeyCode key)) return "unknown key " + what;
				UnityHost.PressKey(key);
				UnityHost.Step(FrameTime);
				return null;
			case "show":
				Component shown = arg != null ? Showing(UnityHost.FindComponents(what), arg)
					: OnScreen(what) ?? NearestNamed(what)?.GetComponents<Component>().FirstOrDefault(c => !(c is Transform));
				if (shown == null) return "no active " + what;
				Console.WriteLine(Describe(shown));
				return null;
			case "quit":
				Application.Quit();
				return null;
		}
		return "unknown command " + command;
	}

	// Of several active components of that type, the one nearest to the middle of the screen (for a click, first of those
	// whose collider takes clicks).
	static Component OnScreen(string typeName, bool clicked = false) => Nearest(UnityHost.FindComponents(typeName), clicked);

	static Component Nearest(IEnumerable<Component> components, bool clicked = false) {
		float middle = Camera.main ? Camera.main.transform.position.x : 0;
		// OrderBy is stable, so ties keep the order FindComponents gave. Only the x distance
		// counts.
		return components.OrderBy(c => clicked && c.GetComponents<Collider>().Any(b => !b.enabled))
			.ThenBy(c => Math.Abs(c.transform.position.x - middle)).FirstOrDefault();
	}

	// Of the active objects of that name, the one nearest to the middle of the screen.
	static GameObject NearestNamed(string name) => Nearest(UnityHost.AllComponents<Transform>().Where(t => t.name == name && t.gameObject.activeInHierarchy))?.gameObject;

	// The first of the components that shows that value in a field.
	static Component Showing(IEnumerable<Component> components, string value) =>
		components.FirstOrDefault(c => Describe(c).Split('\n').Any(l => l.EndsWith(" = " + value)));

	// The component's texts (their further lines indented) and its public fields of plain types.
	public static string Describe(Component c) {
		var lines = c.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Select(f => {
			object v = f.GetValue(c);
			if (v is UnityEngine.UI.Text t && t) return f.Name + ": " + t.text.Replace("\n", "\n    ");
			if (v is TextMesh m && m) return f.Name + ": " + m.text.Replace("\n", "\n    ");
			if (v is AudioClip || v is Sprite) return f.Name + " = " + ((UnityEngine.Object)v).name;
			if (v is UnityEngine.UI.Image image && image && image.sprite) return f.Name + " = " + image.sprite.name;
			// Non-public fields add only texts, clips, sprites and images; plain values must be
			// public.
			if (f.IsPublic && (v is string || v is bool || v is Enum || v != null && v.GetType().IsPrimitive)) return f.Name + " = " + v;
			return null;
		}).Where(l => l != null);
		// For example "OtherTramp\n  currentState = BEGGING". Text fields are written with ": ",
		// so Showing never matches them, only " = " lines.
		return c.GetType().Name + "\n  " + string.Join("\n  ", lines);
	}
}
