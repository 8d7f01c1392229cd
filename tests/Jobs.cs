/*
 * Drives the game end to end through text commands: each test calls Program.Start with a
 * dictionary, runs scripted gui, mouse, key, axis and wait commands, then reads scene objects by
 * name or tag to check the outcome. The helpers build on one another: Game reaches level 1 through
 * the menu, Letters overwrites the start tile and rack letters so the words on the board are
 * known, Place moves a rack tile onto the board, and Tiles, Rack and Scores read state back.
 * Parallel test runs are turned off for the assembly because every test reads the same global
 * scene through GameObject.Find and Engine.objects.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job of the design, through the host's levels and commands.</summary>
public class Jobs
{
	/// <summary>
	/// Runs each command in order through Program.Command and joins the strings they return; the
	/// tests here ignore that result.
	/// </summary>
	internal static string Run(params string[] commands) => string.Concat(commands.Select(Program.Command));

	/// <summary>
	/// A missing object makes GameObject.Find return null, so the GetComponent call then throws
	/// instead of this helper returning null.
	/// </summary>
	internal static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

	/// <summary>
	/// Each player's rack is the child of the Camera object named by the player number, so player
	/// 1's rack is the child "1".
	/// </summary>
	internal static Transform Rack(int player) => GameObject.Find("Camera").transform.Find(player.ToString());

	/// <summary>The rack's tiles from left to right.</summary>
	internal static CubeScript[] Tiles(int player = 1) => Engine.objects.Where(g => g.name == "Cube" && g.transform.parent == Rack(player)).Select(g => g.GetComponent<CubeScript>()).OrderBy(t => t.transform.localPosition.x).ToArray();

	/// <summary>Level 1 reached through the menu, with the players typed there.</summary>
	internal static Scrabble Game(string players = "1", string dictionary = "\nat\ncat\n")
	{
		Program.Start(dictionary);
		// Seeding comes first so the deal is the same from run to run; the gui command types the
		// player count into the menu, the mouse moves onto Play, and the click plus 60 waits let
		// the level load.
		Run("seed 3", $"gui 130 15 {players}", "mouse 0 1", "click", "wait 60");
		// The game settings tested later (players, dict, turn, wrongs) live on the Scrabble
		// component of the Camera object.
		return Get<Scrabble>("Camera");
	}

	/// <summary>Gives the start tile and the first rack tiles these letters.</summary>
	internal static void Letters(string start, string rack = "")
	{
		// The start tile (the object named Box) goes first, then rack tiles from left to right are
		// paired with the rack letters; Zip stops at the shorter side, so rack "AC" changes only
		// the two leftmost tiles and the rest keep their dealt letters. Only start[0] is used.
		foreach (var (tile, letter) in Tiles().Zip(rack).Prepend((Get<CubeScript>("Box"), start[0])))
		{
			tile.letter = letter.ToString();
			// SetLetter is called after the letter is assigned; the tests then rely on value
			// matching the new letter, as with "Q" giving 10.
			tile.SetLetter();
		}
	}

	/// <summary>Picks the rack tile at that slot and places it against the tile face the camera sees at the screen's centre, aiming beside a sphere in that cell.</summary>
	internal static void Place(int slot) => Run($"mouse {slot / 10f} -0.2", "click", "mouse 0.4 0.4", "click", "wait 30");

	/// <summary>
	/// Euclidean distance rounded to three decimals, so float noise cannot break the exact 8-unit
	/// zoom check.
	/// </summary>
	internal static float Distance(Vector3 a, Vector3 b) => (float)Math.Round(Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z)), 3);

	/// <summary>
	/// The text lists each scored word and then each player's total, one per line, as in "\nCAT:
	/// 5\nPlayer 1: 5\n".
	/// </summary>
	internal static string Scores => Get<GUIText>("Scores").text;

	[Fact]
	public void MenuSettingsReachTheGame()
	{
		Program.Start("\nat\n");
		// Types 1 player and speed 50, then toggles two settings; the camera's Orbit being false
		// afterwards comes from one of these toggles.
		Run("gui 130 15 1", "gui 110 55 50", "gui 20 35", "gui 20 75", "mouse 0 1");
		// Hovering alone pulls Play's target forward to z -1 before any click.
		Assert.Equal(-1, Get<Play>("Play").Target.z);
		Run("click", "wait 2");
		Scrabble scrabble = Get<Scrabble>("Camera");
		Assert.Equal(1, scrabble.players);
		Assert.Equal(50, Get<Focus>("Focus").Speed);
		Assert.False(Get<MouseOrbit>("Camera").Orbit);
		// The dictionary reaches the game with two extra leading newlines, so "\nat\n" becomes
		// "\n\n\nat\n".
		Assert.Equal("\n\n\nat\n", scrabble.dict);
		Assert.Null(GameObject.Find("Play"));
	}

	[Fact]
	public void MenuPanelsSlide()
	{
		Program.Start("\nat\n");
		// With the mouse at the origin, the Instructions panel comes forward to z -1.
		Run("mouse 0 0", "wait 50");
		Instructions instructions = Get<Instructions>("Instructions");
		Assert.Equal(-1, instructions.transform.position.z, 2);
		// Each click slides Focus 2.56 to one side and brings one panel to z 2.662; the second
		// click sends Howto back to z -5 and Instructions to z 0.
		Run("click", "wait 150");
		Assert.Equal(2.56f, GameObject.Find("Focus").transform.position.x, 2);
		Assert.Equal(2.662f, GameObject.Find("Howto").transform.position.z, 2);
		Run("mouse 0 -1", "click", "wait 150");
		Assert.Equal(-2.56f, GameObject.Find("Focus").transform.position.x, 2);
		Assert.Equal(2.662f, GameObject.Find("Ctrls").transform.position.z, 2);
		Assert.Equal(-5, GameObject.Find("Howto").transform.position.z, 2);
		Assert.Equal(0, instructions.transform.position.z, 2);
	}

	[Fact]
	public void MenuDecorMoves()
	{
		Program.Start("\nat\n");
		Run("wait 50");
		// After 50 waits the Focus has turned to 50 degrees.
		Assert.Equal(50, GameObject.Find("Focus").transform.localEulerAngles.y, 1);
		Vector3 title = GameObject.Find("Title").transform.eulerAngles;
		Assert.Equal((16.7f, 180f), ((float)Math.Round(title.x, 1), (float)Math.Round(title.y)));
		GameObject[] tiles = Engine.objects.Where(g => g.name == "Tile(Clone)").ToArray();
		// Ten Tile clones stand at z 0 to 9, their alpha falling by 0.05 per step from 0.5, so the
		// tile at z 3 has 0.35.
		Assert.Equal(Enumerable.Range(0, 10).Select(i => (i, 0.5f - 0.05f * i)), tiles.Select(t => ((int)t.transform.position.z, t.renderer.material.color.a)));
		SpriteScript banner = Get<SpriteScript>("Banner");
		// The banner inset is tied to its n field: n = 1 gives (1 - 0.004 - 1) * 256, about
		// -1.024.
		Assert.Equal((banner.n - 0.02f * 0.2f - 1) * 256, banner.guiTexture.pixelInset.x, 3);
		Run("wait 10");
		// Ten more waits, 60 in all, are enough for the Splash object to be gone.
		Assert.Null(GameObject.Find("Splash"));
	}

	[Fact]
	public void EscapeLeavesTheGameThenQuits()
	{
		Game();
		// The first escape leaves the level for the menu's Main Camera; a second escape, from the
		// menu, sets Engine.quit.
		Run("key escape", "wait 1");
		Assert.Null(GameObject.Find("Camera"));
		Assert.NotNull(GameObject.Find("Main Camera"));
		Run("key escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void GameStartsWithARackEachPlayer()
	{
		Game("2");
		// One digit per letter from A to Z, so C reads values[2] = '3'; Q and Z are worth 10,
		// which one digit cannot hold, so the check handles them apart.
		string values = "13321424185131130111144843";
		for (int player = 1; player <= 2; player++)
		{
			Assert.Equal($"Player {player}", Rack(player).Find("Name").gameObject.GetComponent<TextMesh>().text);
			Assert.Equal("0", Rack(player).Find("Score").gameObject.GetComponent<TextMesh>().text);
			Assert.All(Tiles(player), t => Assert.Equal(t.letter == "Q" || t.letter == "Z" ? 10 : values[t.letter[0] - 'A'] - '0', t.value));
			Assert.Equal(7, Tiles(player).Length);
		}
		// The start tile also gets a nonzero value.
		Assert.NotEqual(0, Get<CubeScript>("Box").value);
	}

	[Fact]
	public void PickAndPlaceATile()
	{
		Scrabble scrabble = Game();
		Letters("T", "A");
		Run("mouse -0.3 -0.2");
		// Hovering the leftmost slot halves its red channel.
		Assert.Equal(0.5f, Tiles()[0].renderer.material.color.r);
		Run("click", "mouse 0.2 0.2");
		Transform ghost = GameObject.Find("Indicator(Clone)").transform;
		// While a tile is held, an Indicator clone shows the target cell at (0, 0, -1), in front
		// of the start tile, scaled 9.99.
		Assert.Equal((new Vector3(0, 0, -1), 9.99f), (ghost.position, ghost.localScale.x));
		Run("click", "wait 30");
		CubeScript placed = GameObject.FindGameObjectsWithTag("Box").Select(b => b.GetComponent<CubeScript>()).Single(b => b.transform.position.z == -1);
		Assert.Equal(("A", 1), (placed.letter, placed.value));
		// The placed tile becomes a Box-tagged cube carrying A and value 1, and its rack slot is
		// left with an empty letter.
		Assert.Equal(string.Empty, Tiles()[0].letter);
		Assert.Single(GameObject.FindGameObjectsWithTag("Z"));
		// The focus ends near z -0.5, between the start tile and the new tile at z -1.
		Assert.Equal(-0.5f, scrabble.focus.position.z, 1);
	}

	[Fact]
	public void ClickOffTheBoardReturnsTheTile()
	{
		Game();
		Letters("T", "Q");
		// A click far off the board drops the held tile: the indicator disappears, the tile
		// returns to its slot at x -0.3 with letter and value kept, and only the start Box
		// remains.
		Run("mouse -0.3 -0.2", "click", "mouse 5 5", "click", "wait 1");
		Assert.Null(GameObject.Find("Indicator(Clone)"));
		Assert.Equal(("Q", 10, -0.3f), (Tiles()[0].letter, Tiles()[0].value, Tiles()[0].transform.localPosition.x));
		Assert.Single(GameObject.FindGameObjectsWithTag("Box"));
	}

	[Fact]
	public void UndoPutsTheLastTileBack()
	{
		Game();
		Letters("T", "AC");
		// Place(-3) and Place(-2) aim at x -0.3 and -0.2, the two leftmost slots.
		Place(-3);
		Place(-2);
		// Delete returns only C, the tile placed last, to its slot at -0.2, leaving the start tile
		// and A on the board.
		Run("key delete", "wait 1");
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Box").Length);
		Assert.Equal(("C", 3, -0.2f), (Tiles()[1].letter, Tiles()[1].value, Tiles()[1].transform.localPosition.x));
		Assert.Equal(7, Tiles().Length);
		Assert.Single(Engine.objects, g => g.name == "Check(Clone)");
	}

	[Fact]
	public void ScrambleUsesEachSlotOnce()
	{
		Game();
		string before = string.Concat(Tiles().Select(t => t.letter));
		Run("seed 1", "key tab");
		// Tab keeps the seven slot positions from -0.3 to 0.3 and the same multiset of letters,
		// while under seed 1 their order changes.
		Assert.Equal(new[] { -0.3f, -0.2f, -0.1f, 0f, 0.1f, 0.2f, 0.3f }, Tiles().Select(t => t.transform.localPosition.x));
		Assert.NotEqual(before, string.Concat(Tiles().Select(t => t.letter)));
		Assert.Equal(before.OrderBy(c => c), Tiles().Select(t => t.letter[0]).OrderBy(c => c));
		// Scrambling while a tile is held and then dropping it off the board must still fill each
		// of the seven slots exactly once.
		Run("mouse -0.3 -0.2", "click", "key tab", "mouse 0.9 0.9", "click", "wait 1");
		Assert.Equal(new[] { -0.3f, -0.2f, -0.1f, 0f, 0.1f, 0.2f, 0.3f }, Tiles().Select(t => t.transform.localPosition.x));
	}

	[Fact]
	public void SubmitScoresTheWordAndPassesTheTurn()
	{
		Scrabble scrabble = Game("2");
		Letters("T", "AC");
		Place(-3);
		Place(-2);
		Run("key return", "wait 30");
		// A at z -1 and C at z -2 against start T read CAT, scored 3 + 1 + 1 = 5; the turn then
		// passes to player 2.
		Assert.Equal("\nCAT: 5\nPlayer 1: 5\n", Scores);
		Assert.Equal("5", Rack(1).Find("Score").gameObject.GetComponent<TextMesh>().text);
		Assert.Equal(2, scrabble.turn);
		Run("wait 60");
		// After 60 more waits, player 1's rack is tilted to 30 degrees and player 2's to 0.
		Assert.Equal((30f, 0f), ((float)Math.Round(Rack(1).localEulerAngles.x), (float)Math.Round(Rack(2).localEulerAngles.x)));
		Run("key return", "wait 1");
		// By the next return, player 1's emptied slots have all been refilled.
		Assert.All(Tiles(1), t => Assert.NotEqual(string.Empty, t.letter));
	}

	[Fact]
	public void RejectedWordRollsBack()
	{
		Scrabble scrabble = Game("2");
		Letters("A", "T");
		Place(-3);
		Run("key return", "wait 10");
		// Start A with T placed in front reads TA, which is not in the dictionary, so a reprimand
		// appears.
		Assert.Equal("TA isn't in the scrabble dictionary!", Get<GUIText>("Reprimand(Clone)").text);
		Assert.Single(GameObject.FindGameObjectsWithTag("Box"));
		// The rejection rolls back: the turn stays with player 1, wrongs counts 1 and T returns to
		// the rack.
		Assert.Equal((1, 1), (scrabble.turn, scrabble.wrongs));
		Assert.Equal("T", Tiles()[0].letter);
		Run("wait 220");
		// The reprimand has risen after 220 more waits and is removed 30 waits later.
		Assert.True(Get<GUIText>("Reprimand(Clone)").pixelOffset.y > 0);
		Run("wait 30");
		Assert.Null(GameObject.Find("Reprimand(Clone)"));
	}

	[Fact]
	public void BonusSpheresTakeRandomCellsAndShowAMarker()
	{
		Game();
		Transform[] spheres = new[] { "2L", "3L", "2W", "3W" }.Select(n => GameObject.Find(n).transform).ToArray();
		// Each bonus sphere sits at whole coordinates between -7 and 6.
		Assert.All(spheres, s => Assert.All(new[] { s.position.x, s.position.y, s.position.z }, c => Assert.True(c == Math.Round(c) && c >= -7 && c <= 6)));
		Assert.NotEqual(spheres[0].position, spheres[1].position);
		Run($"mouse {spheres[3].position.x} {spheres[3].position.y}");
		// Hovering a sphere's cell puts a Steady marker on it, and moving away removes the marker.
		Assert.Equal(spheres[3].position, GameObject.Find("Steady(Clone)").transform.position);
		Run("mouse 5.5 5.5", "wait 1");
		Assert.Null(GameObject.Find("Steady(Clone)"));
		// Forcing 3L onto 2L's cell removes both spheres within one wait.
		spheres[1].position = spheres[0].position;
		Run("wait 1");
		Assert.Null(GameObject.Find("2L"));
		Assert.Null(GameObject.Find("3L"));
	}

	[Fact]
	public void CameraOrbitsOrTheBoardTurns()
	{
		Game();
		Transform eye = GameObject.Find("Camera").transform;
		Run("axis Horizontal 1 50", "axis Zoom 1 10");
		// With default settings, 50 frames of horizontal input turn the camera to 100 degrees, and
		// the zoom input leaves it 8 units from the focus.
		Assert.Equal((100f, 8f), ((float)Math.Round(eye.eulerAngles.y), Distance(eye.position, GameObject.Find("Focus").transform.position)));
		Program.Start("\nat\n");
		// With orbit toggled off, the same input turns the Focus and the camera together to 100
		// degrees.
		Run("gui 20 35", "mouse 0 1", "click", "wait 1", "axis Horizontal 1 50");
		Assert.Equal(100f, GameObject.Find("Focus").transform.eulerAngles.y, 1);
		Assert.Equal(100f, GameObject.Find("Camera").transform.eulerAngles.y, 1);
		Program.Start("\nat\n");
		// Typing fast as the speed makes the same input turn the camera to 250 degrees.
		Run("gui 110 55 fast", "mouse 0 1", "click", "wait 1", "axis Horizontal 1 50");
		Assert.Equal(250f, GameObject.Find("Camera").transform.eulerAngles.y, 1);
	}
}
