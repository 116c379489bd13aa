using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

// Plays the game through examples/Play, as a player would, in its own process with its own saved-game file.
public sealed class Game : IDisposable {
	/// <summary>
	/// Each Game gets its own temporary saved-game file, passed to every run it plays, so tests
	/// never continue each other's runs. Dispose deletes it.
	/// </summary>
	readonly string prefs = Path.GetTempFileName();

	// The commands that take a new player from the title screen into the city, as the chosen story.
	public const string NewRun = "wait 7\nmouse Manager\nwait 2\nclick Manager.BeginGame\nwait 2\nclick CharacterSelectorMenu.SelectPoverty\nclick Manager.BeginGame\nwait 3\n";
	// The commands that continue the saved run from the title screen.
	public const string Continue = "wait 7\nmouse Manager\nwait 2\nclick Manager.BeginGame\nwait 10\n";
	// Skips the intro story texts with a click, and waits for the first day to start.
	public const string SkipIntro = "mouse StartText\nwait 6\nmouse StartText\nwait 6\nmouse StartText\nwait 6\nmouse StartText\nwait 40\n";

	// Skips to the end of the day with the editor's key T, sleeps the night and dismisses the morning's popups.
	public const string Night = "key T\nwait 25\nclick NightEvent.resumeButton\nwait 15\nclick Popup.ResumeButton\nwait 2\nclick Popup.ResumeButton\n";
	// Dismisses the event of a winter night, which ends later than Night waits, and the morning's popups.
	public const string WinterMorning = "wait 30\nclick NightEvent.resumeButton\nwait 10\nclick Popup.ResumeButton\nwait 3\nclick Popup.ResumeButton\nwait 3\n";
	// Clicks the nearest bus stop, walks there and waits for its menu to fade in.
	public const string AtBusStop = "mouse BusStop\nwait 30\n";
	// A bus ride as a player takes it: at the nearest bus stop, picks the destination (BusManager.GoToX) and waits for the bus to stop.
	public static string Bus(string destination) => AtBusStop + "click BusManager." + destination + "\nwait 14\n";
	// A bus ride to a building, whose door, above the passers-by where the bus stops, the player clicks and walks in.
	public static string Ride(string destination) => Bus(destination) + "mouse Door\nwait 6\n";
	// Opens the pause menu's special inventory, where the permanent items are.
	public const string SpecialBag = "click TimeManager.activatePauseMenu\nwait 1\nclick PauseMenu.OpenSpecialInventory\nwait 1\n";
	// Opens the pause menu and quits through its popup, which saves the run.
	public const string QuitSaving = "click TimeManager.activatePauseMenu\nwait 2\nclick PauseMenu.quit\nwait 1\nclick Popup.YesButton\n";

	/// <summary>Plays a new run past the intro and quits saving it, so that the next plays continue it.</summary>
	public Game Begun() {
		// Later plays start with Continue, which only works once a run has been saved. So the new
		// run is quit through the pause menu, which saves it.
		Play(NewRun + SkipIntro + QuitSaving);
		return this;
	}

	/// <summary>Runs the commands and returns what the start printed; fails on any exception that the game threw.</summary>
	public string Play(string commands, bool editor = false) {
		string script = Path.GetTempFileName();
		// The trailing quit ends the process even when the commands themselves never quit.
		File.WriteAllText(script, commands + "\nquit\n");
		// The editor keys (Q, T, U and the rest) work only with --editor. Without it the same key
		// lines do nothing.
		var start = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "Play.dll")}\" \"{script}\"" + (editor ? " --editor" : "")) {
			RedirectStandardOutput = true, UseShellExecute = false };
		start.Environment["TRAMPGAME_PREFS"] = prefs;
		using Process play = Process.Start(start);
		// Reading starts before the wait, so a large output cannot fill the pipe and stall the
		// game. After five minutes the process is killed and the test fails.
		var reading = play.StandardOutput.ReadToEndAsync();
		if (!reading.Wait(TimeSpan.FromMinutes(5))) { play.Kill(); Assert.Fail("the game did not finish"); }
		string output = reading.Result;
		// Any exception the game printed fails the test, even when every later assertion would
		// pass.
		Assert.DoesNotContain("Exception:", output);
		return output;
	}

	/// <summary>The value that "show" printed for a field of a component.</summary>
	public static string Field(string output, string component, string field) {
		string[] lines = output.Split('\n');
		// This takes the last show of the component. To read an earlier show, pass Before(output,
		// component) instead.
		int at = Array.LastIndexOf(lines, component);
		// Only the indented lines right after that header are searched, so a field of another show
		// is never picked up. Both "field = value" and "field: value" forms are accepted.
		string line = lines.Skip(at + 1).TakeWhile(l => l.StartsWith("  ")).FirstOrDefault(l => l.StartsWith("  " + field + " = ") || l.StartsWith("  " + field + ": "));
		Assert.True(line != null, component + "." + field + " was not shown");
		// The separator of either form and the spaces around the value are stripped.
		return line.Substring(("  " + field).Length).TrimStart(' ', '=', ':').Trim();
	}

	/// <summary>What was printed before the last "show" of that component.</summary>
	public static string Before(string output, string component) => output.Substring(0, output.LastIndexOf(component + "\n"));

	/// <summary>
	/// Deleting the file on dispose is why each test wraps its Game in a using.
	/// </summary>
	public void Dispose() => File.Delete(prefs);
}
