/*
 * Drives the game from typed text. Start loads the saved values, registers the scenes and opens
 * "Splash", and Run splits each line into words for Command. Command turns the words into one or
 * more engine frames with touches or a released key, direct calls of component methods, pause or
 * resume, dialog answers, or a text listing of the screen. Each touch step is its own frame: Frame
 * puts the touches into Input and runs exactly one frame. A line with missing or malformed words
 * prints the command list and leaves Run normally.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Unity's part of the game: the player's typed commands become frames, taps, buttons and
/// answers, and "show" prints what the screen would show.
/// </summary>
public static class Commands_CS {

	/// <summary>
	/// The middle of the 1280 by 720 pixels that Camera reports, so pinches happen around the
	/// screen's centre.
	/// </summary>
	static readonly Vector2 screenCenter = new Vector2(640, 360);
	/// <summary>
	/// Printed for an unknown first word and for any line whose words are missing or cannot be
	/// parsed.
	/// </summary>
	const string commands = "Commands: wait S, click Component.Method [arg], tap X Y, drag X1 Y1 X2 Y2, pinch F, key escape, app pause|resume, answer rated|remind|declined, show";

	/// <summary>
	/// Registers the scenes and opens "Splash", with the saved values in prefsPath.
	/// </summary>
	public static void Start (string prefsPath) {
		// The path must be set and the loaded values dropped before any scene script reads
		// PlayerPrefs, since values are read from the file once and then kept.
		PlayerPrefs.path = prefsPath;
		PlayerPrefs.Reload();
		// Scenes must be registered before Reset asks for "Splash" by name.
		Scenes_CS.Register();
		EngineHost.Reset("Splash");
	}

	public static void Run (string line) {
		Console.WriteLine("> " + line);
		// Runs of spaces count as one separator, and a blank line does nothing after being echoed.
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		// Only these kinds are caught. For example, "tap 10" fails on the missing third word and
		// "answer maybe" fails in Enum.Parse. Any other exception leaves Run.
		try {
			Command(words);
		} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is OverflowException) {
			// A missing or wrong word: the game goes on as it was.
			Console.WriteLine(commands);
		}
	}

	static void Command (string[] words) {
		switch (words[0]) {
		case "wait":
			EngineHost.Run(Number(words[1]));
			break;
		case "click":
			// The optional third word is the single argument; with none, Click looks for a method
			// with no parameters.
			Click(words[1], words.Length > 2 ? words[2] : null);
			break;
		case "tap":
			// A tap is a Began and an Ended frame at the same point. CameraManager_CS treats an
			// Ended touch at its start position as a tap.
			Vector2 tapPos = new Vector2(Number(words[1]), Number(words[2]));
			Frame(Finger(tapPos, Vector2.zero, TouchPhase.Began));
			Frame(Finger(tapPos, Vector2.zero, TouchPhase.Ended));
			break;
		case "drag":
			Vector2 from = new Vector2(Number(words[1]), Number(words[2]));
			// The path is cut into ten equal steps. For example, "drag 100 100 200 300" gives
			// steps of (10, 20), and each Moved frame carries that step as its delta. A drag whose
			// ends are equal has a zero step and ends where it began, so it reads as a tap.
			Vector2 step = (new Vector2(Number(words[3]), Number(words[4])) - from) / 10f;
			Frame(Finger(from, Vector2.zero, TouchPhase.Began));
			for (int i = 1; i <= 10; i++) {
				Frame(Finger(from + step * i, step, TouchPhase.Moved));
			}
			Frame(Finger(from + step * 10, Vector2.zero, TouchPhase.Ended));
			break;
		case "pinch":
			// Two fingers 200 pixels apart move to 200 * F apart.
			Vector2 half = new Vector2(100, 0);
			// For "pinch 2", move is (100, 0): the fingers go from 540 and 740 to 440 and 840,
			// which is 400 pixels apart. CameraManager_CS then halves the orthographic size. With
			// "pinch 0" both fingers meet at the centre, and the zero distance makes it skip the
			// zoom.
			Vector2 move = half * (Number(words[1]) - 1);
			Frame(Finger(screenCenter - half, Vector2.zero, TouchPhase.Began), Finger(screenCenter + half, Vector2.zero, TouchPhase.Began));
			Frame(Finger(screenCenter - half - move, move * -1, TouchPhase.Moved), Finger(screenCenter + half + move, move, TouchPhase.Moved));
			Frame(Finger(screenCenter - half - move, Vector2.zero, TouchPhase.Ended), Finger(screenCenter + half + move, Vector2.zero, TouchPhase.Ended));
			break;
		// Any other key name falls through to the command list. "key" alone fails on the missing
		// word and is caught in Run.
		case "key" when words[1] == "escape":
			Input.SetFrame(KeyCode.Escape);
			EngineHost.RunFrame();
			break;
		case "app" when words[1] == "pause" || words[1] == "resume":
			EngineHost.ApplicationPause(words[1] == "pause");
			break;
		case "answer":
			// The name is matched ignoring case, so "rated" gives RATED.
			if (!AndroidRateUsPopUp.Answer((AndroidDialogResult)Enum.Parse(typeof(AndroidDialogResult), words[1], true))) {
				Console.WriteLine("No dialog is open.");
			}
			break;
		case "show":
			Show();
			break;
		default:
			Console.WriteLine(commands);
			break;
		}
	}

	static float Number (string word) {
		// Parsed with the invariant culture, so a decimal point is read the same on every machine.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static Touch Finger (Vector2 position, Vector2 delta, TouchPhase phase) {
		return new Touch { position = position, deltaPosition = delta, phase = phase };
	}

	static void Frame (params Touch[] touches) {
		// Replaces the previous key and touches, so a touch frame never also carries a key.
		Input.SetFrame(KeyCode.None, touches);
		EngineHost.RunFrame();
	}

	/// <summary>
	/// What a tap on a button or toggle does: calls that public method of the scene's component.
	/// </summary>
	static void Click (string target, string arg) {
		string[] parts = target.Split('.');
		// Only the first component whose type name matches is used. A target without a dot fails
		// on parts[1] only when such a component exists.
		MonoBehaviour component = EngineHost.Components<MonoBehaviour>().FirstOrDefault(c => c.GetType().Name == parts[0]);
		MethodInfo method = component == null ? null : component.GetType().GetMethods()
			.FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Length == (arg == null ? 0 : 1));
		if (method == null) {
			Console.WriteLine("No button calls " + target + ".");
			return;
		}
		object[] args = null;
		if (arg != null) {
			Type type = method.GetParameters()[0].ParameterType;
			if (type == typeof(string)) {
				args = new object[] { arg };
			} else if (type == typeof(bool)) {
				args = new object[] { bool.Parse(arg) };
			} else if (type == typeof(int) || type == typeof(float)) {
				// Float arguments become ints through Convert, which rounds to the nearest even
				// value on ties: "2.5" gives 2 and "3.5" gives 4.
				args = new object[] { Convert.ChangeType(Number(arg), type) };
			} else {
				// Any other parameter type reads the argument as an object name: a GameObject
				// parameter gets the object itself, and other types get its component of that type
				// name. A name that is not found passes null.
				GameObject go = EngineHost.Find(arg);
				args = new object[] { go == null ? null : type == typeof(GameObject) ? (object)go : go.GetComponent(type.Name) };
			}
		}
		// Exceptions thrown inside the method arrive wrapped; an argument of the wrong type fails
		// in Invoke itself and is handled by Run.
		try {
			method.Invoke(component, args);
		} catch (TargetInvocationException e) {
			// As in Unity, the script's exception is logged and the game goes on.
			Console.WriteLine("Exception in " + target + ": " + e.InnerException.Message);
		}
	}

	/// <summary>
	/// What the screen shows: the active panels and labels, the planets, the ships, the camera, and
	/// what plays: the music, the sounds' volume and the one-shots each clip played.
	/// </summary>
	static void Show () {
		Console.WriteLine("panels: " + string.Join(", ", EngineHost.Components<UIPanel>().Where(p => p.gameObject.activeInHierarchy).Select(p => p.name)));
		foreach (UILabel label in EngineHost.Components<UILabel>().Where(l => l.gameObject.activeInHierarchy)) {
			// Only red and green are named; any other colour prints nothing after the text.
			string color = label.color == Color.red ? " (red)" : label.color == Color.green ? " (green)" : "";
			Console.WriteLine("  " + label.name + ": " + label.text + color);
		}
		// A button here is any active Transform whose name contains "Button". It is marked
		// disabled only when it has a UIButton that is not enabled.
		Console.WriteLine("buttons: " + string.Join(", ", EngineHost.Components<Transform>().Where(t => t.name.Contains("Button") && t.gameObject.activeInHierarchy).Select(t => t.name + (t.GetComponent<UIButton>() is UIButton button && !button.isEnabled ? " (disabled)" : ""))));
		// A sprite is listed only when it has an image or a tint other than white.
		foreach (UI2DSprite sprite in EngineHost.Components<UI2DSprite>().Where(sp => sp.gameObject.activeInHierarchy && (sp.sprite2D != null || sp.color != Color.white))) {
			Console.WriteLine("  " + sprite.name + ": " + (sprite.sprite2D != null ? sprite.sprite2D.name + " " : "") + sprite.color);
		}
		foreach (UICenterOnChild list in EngineHost.Components<UICenterOnChild>().Where(l => l.gameObject.activeInHierarchy && l.centeredObject != null)) {
			Console.WriteLine("  " + list.name + " centred on " + list.centeredObject.name);
		}
		Camera camera = EngineHost.Components<Camera>().FirstOrDefault();
		GameController_CS gameController = EngineHost.Components<GameController_CS>().FirstOrDefault();
		// Planets and ships are listed only while a game controller has planets. In that case a
		// Camera is expected to exist, because each planet's screen point comes from it.
		if (gameController != null && gameController.planetsAll.Count > 0) {
			foreach (Planet_CS planet in gameController.planetsAll) {
				// These screen coordinates can be typed back into tap to hit the planet.
				Vector3 screen = camera.WorldToScreenPoint(planet.transform.position);
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "planet {0} {1} life {2} at {3} screen ({4:F0}, {5:F0}) links to {6}",
					planet.planetCode, planet.GetTeam(), planet.lifeLabel.text, (Vector2)planet.transform.position, screen.x, screen.y,
					string.Join(" ", planet.planetsLinks.Select(p => p.planetCode))));
			}
			// Tags Team_0 to Team_5 are checked, and only objects named "Ship" count. The centre
			// is their average position; Math.Max keeps an empty team from dividing by zero.
			for (int t = 0; t < 6; t++) {
				GameObject[] ships = GameObject.FindGameObjectsWithTag("Team_" + t).Where(go => go.name == "Ship").ToArray();
				Vector2 center = ships.Aggregate(Vector2.zero, (sum, go) => sum + (Vector2)go.transform.position) / Math.Max(1, ships.Length);
				Console.WriteLine("ships Team_" + t + ": " + ships.Length + (ships.Length > 0 ? " around " + center : ""));
			}
		}
		if (camera != null) {
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "camera at {0} size {1:F2}", (Vector2)camera.transform.position, camera.orthographicSize));
		}
		if (Soundtrack_CS.Instance != null) {
			Console.WriteLine("music: " + (Soundtrack_CS.Instance.audio.isPlaying ? "playing" : "stopped"));
		}
		SoundsManager_CS sounds = EngineHost.Components<SoundsManager_CS>().FirstOrDefault();
		if (sounds != null) {
			// One-shots are summed by clip name over all AudioSources: "Shot" played 3 times on
			// one source and 2 on another shows as "Shot 5". TrimEnd drops the trailing space when
			// nothing has played.
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "sounds: {0}, battle volume {1:F2}, played {2}",
				NGUITools.soundVolume > 0 ? "on" : "off", sounds.audio.volume,
				string.Join(", ", EngineHost.Components<AudioSource>().SelectMany(a => a.oneShotsPlayed).GroupBy(p => p.Key).Select(g => g.Key + " " + g.Sum(p => p.Value)))).TrimEnd());
		}
	}
}
