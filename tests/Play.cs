using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the game, as the example plays it: its own saved values, the player's commands and
/// what they print.
/// </summary>
public sealed class Play : IDisposable {
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	readonly string prefsPath = Path.GetTempFileName();

	public Play (string savedValues = "") {
		File.WriteAllText(prefsPath, savedValues.Replace(' ', '\n'));
		Console.SetOut(output);
		Commands_CS.Start(prefsPath);
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	public string Do (params string[] lines) {
		int start = output.GetStringBuilder().Length;
		foreach (string line in lines) {
			Commands_CS.Run(line);
		}
		string printed = output.ToString().Substring(start);
		Assert.DoesNotContain("Exception", printed);
		return printed;
	}

	/// <summary>From the splash to a free match, past the tutorial.</summary>
	public string StartMatch (string team = "Team_1") {
		OpenGame();
		Do("wait 0.3", "click GuiController_CS.ToGameMode", "click GuiController_CS.NextTutorial",
			"click GuiController_CS.NextTutorial", "click GuiController_CS.NextTutorial", "click GuiController_CS.NextTutorial",
			"wait 2", "click GuiController_CS.Play");
		return Do("click GuiController_CS.StartWithTeam " + team, "wait 0.5");
	}

	/// <summary>
	/// Runs until the Game scene has started. GameController_CS seeds the shared generator from the
	/// clock at its start; seeding it again here makes the rest of the run the same every time.
	/// </summary>
	public void OpenGame () {
		Do("wait 1.2");
		UnityEngine.Random.seed = 5;
	}

	public T Get<T> () {
		return EngineHost.Components<T>().First();
	}

	public TeamData_CS Team (string team) {
		return EngineHost.Components<TeamData_CS>().First(t => t.team == team && t.gameObject.activeInHierarchy);
	}

	public List<Planet_CS> Planets () {
		return Get<GameController_CS>().planetsAll;
	}

	public UILabel Label (string name) {
		return EngineHost.Find(name).GetComponent<UILabel>();
	}

	public bool Shown (string name) {
		return EngineHost.Find(name).activeInHierarchy;
	}

	public void Dispose () {
		Console.SetOut(console);
		File.Delete(prefsPath);
	}
}
