// The start: plays the engine's part, which can't run here. It builds the scenes that the scripts
// load, by name, from the game's classes, and runs frames from commands typed one a line:
//   tap X Y | hold X Y S | drag X1 Y1 X2 Y2 | wait S | send OBJECT METHOD [N] | quit
// Points are the scripts' own 1024x768 layout coordinates, origin top-left. No game logic lives here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program {
	static readonly Type[] assets = { typeof(Texture), typeof(GUIStyle), typeof(Font), typeof(AudioClip) };
	static bool twoMissions;

	static void Main(string[] args) {
		Boot(args.Contains("LevelSelection"));
		Console.Write(Report());
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
			Console.Write(Run(line));
		}
	}

	/// <summary>
	/// Starts at the main menu. The level-select scenes hold LevelSelection when levelSelection is
	/// set, else Level_Selection.
	/// </summary>
	public static void Boot(bool levelSelection) {
		twoMissions = levelSelection;
		List<(string, Action)> scenes = new List<(string, Action)> { ("mainmenu", MainMenu) };
		for (int n = 1; n <= 9; n++) {
			scenes.Add(("Level" + n, LevelSelect));
		}
		scenes.Add(("Game", Game));
		Engine.Boot(scenes.ToArray());
	}

	/// <summary>Runs one command and returns what it prints.</summary>
	public static string Run(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			Func<int, float> number = i => float.Parse(words[i], CultureInfo.InvariantCulture);
			switch (words[0] + " " + words.Length) {
			case "tap 3":
				Press(number(1), number(2), number(1), number(2), 0, true);
				break;
			case "hold 4":
				Press(number(1), number(2), number(1), number(2), Frames(number(3)), true);
				break;
			case "drag 5":
				Press(number(1), number(2), number(3), number(4), 10, false);
				break;
			case "wait 2":
				for (int i = Frames(number(1)); i > 0; i--) {
					Engine.Frame();
				}
				break;
			case "send 3":
			case "send 4":
				GameObject.Find(words[1]).SendMessage(words[2], words.Length > 3 ? (object)int.Parse(words[3]) : null);
				break;
			default:
				throw new FormatException("no such command");
			}
		} catch (Exception e) {
			return "error: " + line + ": " + e.Message + "\n";
		}
		return Report();
	}

	static int Frames(float seconds) {
		return (int)Math.Round(seconds * Application.targetFrameRate);
	}

	/// <summary>
	/// One touch: pressed at the first point, moved to the second over the given frames (held still
	/// when they are the same), and released there, where a tap or hold also clicks.
	/// </summary>
	static void Press(float x1, float y1, float x2, float y2, int frames, bool click) {
		Touch(x1, y1, 0, 0, TouchPhase.Began);
		for (int i = 1; i <= frames; i++) {
			Touch(x1 + (x2 - x1) * i / frames, y1 + (y2 - y1) * i / frames, (x2 - x1) / frames, (y2 - y1) / frames,
				x1 == x2 && y1 == y2 ? TouchPhase.Stationary : TouchPhase.Moved);
		}
		if (click) {
			Engine.click = new Vector2(x2, y2);
		}
		Touch(x2, y2, 0, 0, TouchPhase.Ended);
	}

	/// <summary>Runs a frame with one touch, turned to screen pixels with the origin bottom-left.</summary>
	static void Touch(float x, float y, float dx, float dy, TouchPhase phase) {
		Input.touches = new[] { new Touch { position = new Vector2(x, Screen.height - y), deltaPosition = new Vector2(dx, -dy), phase = phase } };
		Engine.Frame();
		Input.touches = new Touch[0];
	}

	/// <summary>
	/// The scene, the log lines since the last report, the GUI of the last frame and, in Game, the
	/// view. After a scene load one more frame runs first, so that the new scene is drawn.
	/// </summary>
	static string Report() {
		if (Engine.log.Any(line => line.StartsWith("LoadLevel "))) {
			Engine.Frame();
		}
		StringBuilder text = new StringBuilder("scene: " + Engine.scene + "\n");
		foreach (string line in Engine.log) {
			text.Append("log: " + line + "\n");
		}
		Engine.log.Clear();
		foreach (string line in Engine.gui) {
			text.Append("gui: " + line + "\n");
		}
		FPSController player = (FPSController)Object.FindObjectOfType(typeof(FPSController));
		if (player) {
			text.Append(FormattableString.Invariant($"view: yaw {player.transform.eulerAngles.y:0.#} pitch {player.transform.eulerAngles.x:0.#} fov {player.GetComponent<Camera>().fieldOfView:0.#}; enemies at"));
			foreach (Enemy enemy in Object.FindObjectsOfType(typeof(Enemy))) {
				Vector3 p = enemy.transform.position - player.transform.position;
				text.Append(FormattableString.Invariant($" {MathF.Atan2(p.x, p.z) * 180 / MathF.PI:0.#}"));
			}
			text.Append("\n");
		}
		return text.ToString();
	}

	static void MainMenu() {
		Make("Sound", typeof(Sound)).tag = "Sound";
		Make("Admob", typeof(GoogleMobileAdsDemoScript));
		Make("Main_Menu", typeof(Main_Menu));
	}

	static void LevelSelect() {
		Make("Admob", typeof(GoogleMobileAdsDemoScript));
		Make("LevelSelect", typeof(AudioSource), twoMissions ? typeof(LevelSelection) : typeof(Level_Selection));
	}

	/// <summary>
	/// Eight stage roots, each with an EnemyCounter and, 100 units out at bearings up to 50 degrees
	/// either side, 2 + stage/2 enemies that escape after 30, 35, 40 ... seconds; the player; the fire
	/// button's GUITexture where FPSInputController draws GunShoot_Textures.
	/// </summary>
	static void Game() {
		Make("Admob", typeof(GoogleMobileAdsDemoScript));
		Level_Handler handler = Make("Level_Handler", typeof(Level_Handler)).GetComponent<Level_Handler>();
		handler.Levels = new GameObject[8];
		for (int stage = 1; stage <= 8; stage++) {
			handler.Levels[stage - 1] = Make("Stage" + stage, typeof(EnemyCounter));
			for (int i = 0; i < 2 + stage / 2; i++) {
				GameObject enemy = Make("Enemy", typeof(Enemy));
				float bearing = ((i * 37 + stage * 11) % 100 - 50) * MathF.PI / 180;
				enemy.transform.position = new Vector3(100 * MathF.Sin(bearing), 0, 100 * MathF.Cos(bearing));
				enemy.transform.parent = handler.Levels[stage - 1].transform;
				enemy.GetComponent<Enemy>().escapeTime = 30 + 5 * i;
			}
		}
		GameObject player = Make("Player", typeof(GunHanddle), typeof(FPSInputController), typeof(Camera), typeof(AudioSource), typeof(ChangingPlayers));
		ChangingPlayers bar = player.GetComponent<ChangingPlayers>();
		bar.players = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			bar.players[i] = new GameObject("Character" + (i + 1));
			bar.players[i].transform.parent = player.transform;
		}
		// The GUI rect (1024-162, 768-190, 148, 167) in screen pixels, origin bottom-left.
		GUITexture fire = Make("FireButton", typeof(GUITexture)).GetComponent<GUITexture>();
		fire.pixelInset = new Rect(Screen.width - 162, 190 - 167, 148, 167);
		player.GetComponent<FPSInputController>().btn_GUITexture = fire;
		Make("ChartBoostShow", typeof(ChartBoostShow));
		Make("mobilebuttons", typeof(mobilebuttons));
	}

	static GameObject Make(string name, params Type[] scripts) {
		GameObject g = new GameObject(name);
		foreach (Type type in scripts) {
			Fill(g.AddComponent(type));
		}
		return g;
	}

	/// <summary>
	/// Gives each texture, style, font and sound field left empty a blank placeholder named after
	/// the field; an array gets two.
	/// </summary>
	static void Fill(Component script) {
		foreach (FieldInfo field in script.GetType().GetFields()) {
			Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
			if (!assets.Any(a => a.IsAssignableFrom(type)) || field.GetValue(script) != null) continue;
			Func<string, object> placeholder = name => {
				object asset = Activator.CreateInstance(type);
				type.GetField("name").SetValue(asset, name);
				return asset;
			};
			if (field.FieldType.IsArray) {
				Array array = Array.CreateInstance(type, 2);
				for (int i = 0; i < array.Length; i++) {
					array.SetValue(placeholder(field.Name + i), i);
				}
				field.SetValue(script, array);
			} else {
				field.SetValue(script, placeholder(field.Name));
			}
		}
	}
}
