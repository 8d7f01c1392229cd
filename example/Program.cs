// The host: does the Unity player's part for the scripts in src/. It builds the menu (level 0) and the game (level 1)
// in code, with the objects, inspector values and prefabs that the scripts look up or are handed, runs the frames on
// the engine stand-in, takes input commands from standard input and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Reads the word list, starts the engine, then runs one command per input line until
	/// Application.Quit sets Engine.quit or standard input ends; each command's own output already
	/// ends in a newline.
	/// </summary>
	public static void Main()
	{
		Start(Dictionary(File.ReadAllLines("/usr/share/dict/words")));
		for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
		{
			Console.Write(Command(line));
		}
	}

	/// <summary>Scrabble's dictionary text: the all-lowercase a-z words, a newline before, between and after them.</summary>
	public static string Dictionary(IEnumerable<string> lines)
	{
		// Keeps only non-empty lines made wholly of a-z, so "Dog", "it's" and blank lines go, and
		// wraps the result so every word, first and last included, sits between two newlines:
		// "cat", "Dog", "ox" give "\ncat\nox\n".
		return "\n" + string.Join("\n", lines.Where(w => w.Length > 0 && w.All(c => c >= 'a' && c <= 'z'))) + "\n";
	}

	/// <summary>A fresh engine with the two levels registered; the next frame loads the menu.</summary>
	public static void Start(string dictionary)
	{
		// Interpolated numbers in Show and in the scripts then print with a '.' decimal point
		// whatever the machine's culture.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Reset clears objects, levels, invokes and quit, so Start can begin a new run in the same
		// process.
		Engine.Reset();
		Engine.levels[0] = Menu;
		Engine.levels[1] = () => Game(dictionary);
		// Only marks the level; the menu builder runs inside the next Frame's Load.
		Application.LoadLevel(0);
	}

	/// <summary>Runs one command, at least one frame unless it is unknown, and returns what it prints.</summary>
	public static string Command(string line)
	{
		// Empty entries are dropped, so an empty line gives no first word and falls to the
		// unknown-command branch; the other branches index and parse their arguments directly, so
		// those arguments must be present and well formed.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault())
		{
			case "mouse":
				// Held until the next "mouse"; each frame Physics.MouseEvents casts the first
				// camera's orthographic ray through it, in the same camera-space units that Show
				// prints.
				Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
				break;
			case "click":
				// Fire1 counts as down only for the single frame run below, because Frame clears
				// buttonsDown at its end.
				Input.buttonsDown.Add("Fire1");
				break;
			case "key":
				Input.keysDown.Add(words[1]);
				break;
			case "axis":
				// The axis name may hold spaces: "axis Mouse X 0.5 10" holds "Mouse X" at 0.5 for
				// 10 frames, then releases it.
				string axis = string.Join(" ", words[1..^2]);
				Input.axes[axis] = Number(words[^2]);
				Frames(int.Parse(words[^1]));
				Input.axes.Remove(axis);
				return string.Empty;
			case "gui":
				GUI.click = new Vector2 { x = Number(words[1]), y = Number(words[2]) };
				// "gui 10 20 hello world" clicks (10, 20) and types "hello world"; GUI.click is
				// cleared after one frame, so the typed text only reaches a field during that
				// frame.
				GUI.typed = words.Length > 3 ? string.Join(" ", words.Skip(3)) : null;
				break;
			case "wait":
				Frames(int.Parse(words[1]));
				return string.Empty;
			case "seed":
				UnityEngine.Random.seed = int.Parse(words[1]);
				break;
			case "show":
				// One frame runs first so the output shows its result, including the GUI controls
				// drawn during it.
				Frames(1);
				return Show();
			default:
				return $"unknown command: {line}\n";
		}
		// Every known command that returns early has already run its own frames.
		Frames(1);
		return string.Empty;
	}

	private static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

	private static void Frames(int count)
	{
		// Stops early once a callback has asked to quit.
		for (int i = 0; i < count && !Engine.quit; i++)
		{
			Engine.Frame();
		}
	}

	/// <summary>
	/// A line for each live object with a renderer, text or GUI texture: its path, its place in the first camera's view
	/// (as "mouse" takes it), a tile's letter and value, its text and alpha; then each sound playing and the GUI drawn.
	/// </summary>
	private static string Show()
	{
		StringBuilder screen = new StringBuilder();
		// Show needs a live camera; First throws if there is none.
		Transform eye = Engine.objects.Select(g => g.camera).First(c => c != null).transform;
		foreach (GameObject gameObject in Engine.objects)
		{
			// A TextMesh's text takes precedence over a GUIText's, and a renderer's alpha over a
			// GUITexture's; objects with neither are left out.
			string text = gameObject.GetComponent<TextMesh>()?.text ?? gameObject.guiText?.text;
			float? alpha = gameObject.renderer?.material.color.a ?? gameObject.guiTexture?.color.a;
			if (text == null && alpha == null)
			{
				continue;
			}
			// Camera-relative position in the camera's own axes: with the menu camera at (0, 0,
			// -10) unturned, the title at (0, 3, 0) prints as (0, 3).
			Vector3 at = Quaternion.Inverse(eye.rotation) * (gameObject.transform.position - eye.position);
			screen.Append($"{Path(gameObject.transform)} ({at.x:0.##}, {at.y:0.##})");
			CubeScript tile = gameObject.GetComponent<CubeScript>();
			if (tile != null && tile.letter != string.Empty)
			{
				screen.Append($" {tile.letter} {tile.value}");
			}
			if (text != null)
			{
				// Newlines are escaped so each object stays on one line.
				screen.Append($" \"{text.Replace("\n", "\\n")}\"");
			}
			screen.AppendLine(alpha == null ? string.Empty : $" alpha {alpha:0.##}");
		}
		foreach (GameObject gameObject in Engine.objects.Where(g => g.audio != null && g.audio.isPlaying))
		{
			screen.AppendLine($"sound {Path(gameObject.transform)}");
		}
		foreach (string control in GUI.drawn)
		{
			screen.AppendLine(control);
		}
		return screen.ToString();
	}

	/// <summary>
	/// Joins names from the root down, e.g. "Player/Score".
	/// </summary>
	private static string Path(Transform transform) => transform.parent == null ? transform.name : Path(transform.parent) + "/" + transform.name;

	private static GameObject Make(string name, Vector3 position = default, Transform parent = null)
	{
		GameObject gameObject = new GameObject(name);
		// The parent setter keeps the world position, so the local position is set afterwards to
		// place the object relative to that parent.
		gameObject.transform.parent = parent;
		gameObject.transform.localPosition = position;
		return gameObject;
	}

	/// <summary>Level 0, the menu.</summary>
	private static void Menu()
	{
		GameObject eye = Make("Main Camera", new Vector3(0, 0, -10));
		eye.AddComponent<Camera>();
		Button("Play", 1).AddComponent<Play>();
		Instructions instructions = Button("Instructions", 0).AddComponent<Instructions>();
		Controls controls = Button("Controls", -1).AddComponent<Controls>();
		// The two cross-references are set only once both components exist.
		instructions.Controls = controls;
		controls.Instructions = instructions;
		GameObject focus = Make("Focus", new Vector3(0, 0, 5));
		focus.AddComponent<Renderer>();
		focus.AddComponent<Rotate>().y = 1;
		Make("Howto", new Vector3(2.5f, 0, -3.6f)).AddComponent<Renderer>();
		Make("Ctrls", new Vector3(-2.5f, 0, -3.6f)).AddComponent<Renderer>();
		GameObject title = Make("Title", new Vector3(0, 3, 0));
		title.AddComponent<TextMesh>().text = "WORD TILES";
		title.AddComponent<Letter>().target = eye.transform;
		// MakePrefab takes Tile out of the scene right away; components added below still land on
		// the prefab that Go receives.
		GameObject tile = Engine.MakePrefab(Make("Tile"));
		tile.AddComponent<Renderer>();
		tile.AddComponent<Init>();
		Make("Go", new Vector3(-4, -3, 0)).AddComponent<Go>().init = tile;
		GameObject splash = Make("Splash");
		splash.AddComponent<GUITexture>();
		splash.AddComponent<Fade>();
		GameObject banner = Make("Banner");
		banner.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 256, 64);
		banner.AddComponent<SpriteScript>();
	}

	private static GameObject Button(string name, float y)
	{
		GameObject button = Make(name, new Vector3(0, y, 0));
		button.AddComponent<TextMesh>().text = name;
		// This box lets the mouse ray hit the button and send it mouse events.
		button.AddComponent<Collider>().size = new Vector3(3, 0.8f, 0.2f);
		return button;
	}

	/// <summary>Level 1, the game; one board cell is one unit.</summary>
	private static void Game(string dictionary)
	{
		GameObject cube = Make("Cube");
		cube.transform.localScale = new Vector3(10, 10, 10);
		cube.AddComponent<Renderer>();
		cube.AddComponent<CubeScript>().textures = "ABCDEFGHIJKLMNOPQRSTUVWXYZ".Select(c => new Texture { name = c.ToString() }).ToArray();
		// 0.1 local size times the scale of 10 gives a one-unit box, one board cell.
		cube.AddComponent<Collider>().size = new Vector3(0.1f, 0.1f, 0.1f);
		GameObject player = Make("Player");
		for (int slot = -3; slot <= 3; slot++)
		{
			// Seven live copies, slots -3 to 3, made while the cube is still live; scale goes back
			// to 1 before parenting, and slot -3 sits at x = -0.3 under Player.
			GameObject tile = (GameObject)UnityEngine.Object.Instantiate(cube);
			tile.name = "Cube";
			tile.GetComponent<CubeScript>().startCube = true;
			tile.transform.localScale = new Vector3(1, 1, 1);
			tile.transform.parent = player.transform;
			tile.transform.localPosition = new Vector3(slot / 10f, -0.2f, 1);
		}
		Make("Name", new Vector3(-0.2f, -0.1f, 1), player.transform).AddComponent<TextMesh>();
		Make("Score", new Vector3(0.2f, -0.1f, 1), player.transform).AddComponent<TextMesh>().text = "0";
		GameObject indicator = Make("Indicator");
		indicator.AddComponent<Renderer>();
		GameObject reprimand = Make("Reprimand");
		reprimand.AddComponent<GUIText>();
		reprimand.AddComponent<Reprimand>();
		GameObject check = Make("Check");
		// Each checker's 2.5-long z side is turned onto its axis: yaw 90 points it along +x, pitch
		// 90 along -y, none along +z.
		foreach (var (axis, facing) in new[] { ("X", new Vector3(0, 90, 0)), ("Y", new Vector3(90, 0, 0)), ("Z", Vector3.zero) })
		{
			GameObject checker = Trigger("Checker", Vector3.zero, check.transform, new Vector3(0.5f, 0.5f, 2.5f));
			checker.tag = axis;
			checker.transform.localEulerAngles = facing;
			checker.AddComponent<Checker>().reprimand = reprimand;
		}
		Markers(check.transform);
		GameObject steady = Make("Steady");
		steady.AddComponent<Renderer>();
		// Taking these out of the scene also removes their children (Player's tiles, the checkers
		// and markers), leaving them only for Instantiate.
		foreach (GameObject prefab in new[] { cube, player, indicator, reprimand, check, steady })
		{
			Engine.MakePrefab(prefab);
		}

		GameObject focus = Make("Focus");
		focus.AddComponent<Focus>();
		GameObject eye = Make("Camera", new Vector3(0, 0, -10), focus.transform);
		eye.AddComponent<Camera>();
		eye.AddComponent<AudioSource>();
		MouseOrbit orbit = eye.AddComponent<MouseOrbit>();
		orbit.target = focus.transform;
		orbit.Orbit = false;
		orbit.distance = 10;
		Scrabble scrabble = eye.AddComponent<Scrabble>();
		scrabble.focus = focus.transform;
		scrabble.Player = player;
		scrabble.cube = cube;
		scrabble.indicator = indicator.transform;
		scrabble.checker = check;
		scrabble.dict = dictionary;
		Make("Scores").AddComponent<GUIText>();
		// A live copy of the cube, tagged so a lookup by the tag "Box" finds it.
		GameObject box = (GameObject)UnityEngine.Object.Instantiate(cube);
		box.name = "Box";
		box.tag = "Box";
		// A live set of markers around the origin, beside the prefab set under Check.
		Markers(null);
		foreach (string bonus in new[] { "2L", "3L", "2W", "3W" })
		{
			GameObject sphere = Make(bonus);
			sphere.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			sphere.AddComponent<Renderer>();
			sphere.AddComponent<Collider>();
			sphere.AddComponent<Sphere>().steady = steady;
			// A child with no components, so Show does not list it.
			Make("Point light", Vector3.zero, sphere.transform);
		}
	}

	private static GameObject Trigger(string name, Vector3 position, Transform parent, Vector3 size)
	{
		GameObject trigger = Make(name, position, parent);
		// Layer 2 is skipped by Physics.Raycast; as triggers these only get messages when the
		// other collider's object has a Rigidbody.
		trigger.layer = 2;
		Collider collider = trigger.AddComponent<Collider>();
		collider.isTrigger = true;
		collider.size = size;
		return trigger;
	}

	/// <summary>"Begin" one cell back and "End" one cell ahead along each checker's facing (+x, -y, +z), as the checker prefab has them.</summary>
	private static void Markers(Transform parent)
	{
		// These offsets match the checkers' facings set in Game.
		foreach (Vector3 axis in new[] { new Vector3(1, 0, 0), new Vector3(0, -1, 0), new Vector3(0, 0, 1) })
		{
			Trigger("Begin", axis * -1, parent, new Vector3(0.5f, 0.5f, 0.5f)).AddComponent<Begend>();
			Trigger("End", axis, parent, new Vector3(0.5f, 0.5f, 0.5f)).AddComponent<Begend>();
		}
	}
}
