/*
 * Runs a turn-based 3D word game for several players: each player has a rack of seven letter cubes
 * under a child transform named by the player's number. A picked tile becomes a floating indicator
 * that snaps next to whichever placed box the mouse ray hits, and a click places it, records the
 * placement on three parallel undo stacks, and re-centres the camera focus. Pressing Return counts
 * the tagged check objects, each Points call uses one up, and the last one ends the turn through
 * NextTurn. NextTurn either commits the turn and passes it on, or undoes every placement if a
 * reprimand object exists.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Scrabble : MonoBehaviour
{
	/// <summary>
	/// Consecutive rejected turns; NextTurn increments it on each reprimand and sets it back to
	/// zero on a committed turn.
	/// </summary>
	public int wrongs = 0;

	/// <summary>
	/// Set from the X, Y and Z tag count when Return is pressed; each Points call subtracts one,
	/// and reaching exactly zero ends the turn.
	/// </summary>
	public int checkers = 0;

	/// <summary>
	/// Start prefixes two newlines when Play's useDict is false; nothing else in this class reads
	/// it.
	/// </summary>
	public string dict = String.Empty;

    /// <summary>
    /// The three undo arrays are filled with Unshift, so index 0 is always the newest placement and
    /// the same index in each array belongs to the same placement.
    /// </summary>
    public UnityScript.Lang.Array undoChecks = new UnityScript.Lang.Array();

    public UnityScript.Lang.Array undoCubes = new UnityScript.Lang.Array();

    public UnityScript.Lang.Array undoBoxes = new UnityScript.Lang.Array();

	public GameObject checker;

	/// <summary>
	/// One-based, matching the child names "1" to players that Start gives the racks.
	/// </summary>
	public int turn = 1;

	/// <summary>
	/// Rack of the player whose turn it is; FixedUpdate tilts it flat.
	/// </summary>
	public Transform cur;

	/// <summary>
	/// Rack of the previous player; FixedUpdate tilts it back to 30 degrees.
	/// </summary>
	public Transform pas;

	public int players = 2;

	public GameObject Player;

	/// <summary>
	/// Ghost of the tile being held, created by Pick and destroyed on placement or return; null
	/// while nothing is held.
	/// </summary>
	private Transform initiator;

	public Transform indicator;

	public GameObject cube;

	private string letter;

	/// <summary>
	/// Averaged box position that FixedUpdate eases the focus towards; recomputed by SetView.
	/// </summary>
	private Vector3 centre = new Vector3(0f, 0f, 0f);

	public Transform focus;

	/// <summary>
	/// Rack-local position the held tile came from, so a returned or replacement cube lands in the
	/// same slot.
	/// </summary>
	public Vector3 pos;

	public void Start()
	{
		if (RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(GameObject.Find("Play").GetComponent("Play"), "useDict"), false))
		{
			dict = RuntimeServices.op_Addition("\n\n", dict);
		}
		// Play stores the player count as something parseInt must convert, so the count is parsed
		// once here and used for the rest of the scene.
		players = RuntimeServices.UnboxInt32(UnityRuntimeServices.Invoke(typeof(UnityBuiltins), "parseInt", new object[1] {RuntimeServices.GetProperty(GameObject.Find("Play").GetComponent("Play"), "players")}, typeof(MonoBehaviour)));
		RuntimeServices.SetProperty(GameObject.Find("Play").GetComponent("Play"), "dest", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(GameObject.Find("Play").GetComponent("Play"), "dest"), 1));
		for (int i = 0; i < players; i++)
		{
			// Every rack starts tilted 30 degrees; FixedUpdate then flattens only the current one.
			object obj = RuntimeServices.GetProperty(UnityEngine.Object.Instantiate(Player, transform.position, transform.rotation), "transform");
			RuntimeServices.SetProperty(obj, "localEulerAngles", new Vector3(30f, 0f, 0f));
			RuntimeServices.SetProperty(obj, "parent", transform);
			RuntimeServices.SetProperty(obj, "name", (i + 1).ToString());
			RuntimeServices.SetProperty(RuntimeServices.Invoke(RuntimeServices.Invoke(obj, "Find", new object[1] {"Name"}), "GetComponent", new object[1] {"TextMesh"}), "text", RuntimeServices.InvokeBinaryOperator("op_Addition", "Player ", RuntimeServices.GetProperty(obj, "name")));
		}
		// Starts with the last rack as the previous player, so turn 1 looks as if it followed the
		// final player's turn.
		pas = transform.Find(players.ToString());
		cur = transform.Find("1");
	}

	public void Update()
	{
        if (Input.GetKeyDown("delete") || Input.GetKeyDown("backspace"))
        {
            // undo reads index 0 of all three arrays, so it must not run while they are empty.
            if (undoBoxes.length != 0)
            {
                undo();
            }
        }
        // A held tile is out of the rack, and Scramble needs all seven there.
        if (Input.GetKeyDown("tab") && !GameObject.Find("Indicator(Clone)"))
        {
            Scramble();
        }
        if (Input.GetKeyDown("escape"))
        {
            Application.LoadLevel(0);
        }
        if (Input.GetKeyDown("return"))
        {
            // Only counts the objects; the turn advances later, when Points has been called this
            // many times.
            checkers = GameObject.FindGameObjectsWithTag("X").Length + GameObject.FindGameObjectsWithTag("Y").Length + GameObject.FindGameObjectsWithTag("Z").Length;
        }
        // Reused for both snapping the held tile and deciding whether a click places it on the
        // board or returns it to the rack.
        Ray ray = camera.ScreenPointToRay(Input.mousePosition);
		RaycastHit raycastHit = default(RaycastHit);
		object obj;
		Transform transform;
		object obj3;
		Vector3 position;
		object obj4;
		if (Physics.Raycast(ray.origin, ray.direction, out raycastHit))
		{
            if (raycastHit.transform.tag == "Box" && initiator)
            {
                // Adding half the surface normal steps into the empty neighbouring cell before
                // rounding. For example, a hit at x = 2.5 on a face with normal x = 1 gives
                // round(3.0) = 3, the cell beside the box.
                float x = Mathf.Round(raycastHit.point.x + raycastHit.normal.x / 2f);
                Vector3 position2 = initiator.position;
                position2.x = x;
                initiator.position = position2;
                x = Mathf.Round(raycastHit.point.y + raycastHit.normal.y / 2f);
                position2 = initiator.position;
                position2.y = x;
                initiator.position = position2;
                x = Mathf.Round(raycastHit.point.z + raycastHit.normal.z / 2f);
                position2 = initiator.position;
                position2.z = x;
                initiator.position = position2;
                // Shows the indicator again after Pick, or a miss, shrank it to zero.
                initiator.localScale = new Vector3(9.99f, 9.99f, 9.99f);
                if (Input.GetButtonDown("Fire1"))
                {
                    // A placement makes three objects: the board box carrying the letter, a
                    // checker in the same cell, and a replacement cube in the rack slot. All three
                    // go to the front of their undo arrays.
                    obj = UnityEngine.Object.Instantiate(cube, initiator.position, initiator.rotation);
                    RuntimeServices.SetProperty(RuntimeServices.Invoke(obj, "GetComponent", new object[1] { "CubeScript" }), "letter", letter);
                    RuntimeServices.SetProperty(obj, "name", "Box");
                    RuntimeServices.SetProperty(obj, "tag", "Box");
                    undoBoxes.Unshift(obj);
                    obj = UnityEngine.Object.Instantiate(checker, initiator.position, initiator.rotation);
                    undoChecks.Unshift(obj);
                    // The replacement rack cube is given no letter here; undo destroys it and puts
                    // the original letter back in its place.
                    obj = UnityEngine.Object.Instantiate(cube);
                    // The local variable named transform hides the component's own, so the rack
                    // lookup needs this.transform.
                    transform = this.transform.Find(turn.ToString());
                    obj3 = RuntimeServices.GetProperty(obj, "transform");
                    RuntimeServices.SetProperty(obj3, "parent", transform);
                    UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1] { new UnityRuntimeServices.MemberValueTypeChange(obj, "transform", obj3) });
                    position = new Vector3(1f, 1f, 1f);
                    obj4 = RuntimeServices.GetProperty(obj, "transform");
                    RuntimeServices.SetProperty(obj4, "localScale", position);
                    UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1] { new UnityRuntimeServices.MemberValueTypeChange(obj, "transform", obj4) });
                    Vector3 vector5 = new Vector3(0f, 0f, 90f);
                    object obj5 = RuntimeServices.GetProperty(obj, "transform");
                    RuntimeServices.SetProperty(obj5, "localEulerAngles", vector5);
                    UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1] { new UnityRuntimeServices.MemberValueTypeChange(obj, "transform", obj5) });
                    Vector3 value = pos;
                    object obj6 = RuntimeServices.GetProperty(obj, "transform");
                    RuntimeServices.SetProperty(obj6, "localPosition", value);
                    UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1] { new UnityRuntimeServices.MemberValueTypeChange(obj, "transform", obj6) });
                    RuntimeServices.SetProperty(obj, "name", "Cube");
                    undoCubes.Unshift(obj);
                    // Ends the hold, so later frames skip the placement branch until Pick runs
                    // again.
                    UnityEngine.Object.Destroy(initiator.gameObject);
                    // The new box has already moved the average, so the focus starts easing
                    // towards the new centre.
                    SetView();
                }
            }
        }
        else if (initiator)
        {
            initiator.localScale = new Vector3(0f, 0f, 0f);
            if (Input.GetButtonDown("Fire1"))
            {
				// Rebuilds the held tile in its original rack slot with the same letter, flagged
				// startCube like the cubes undo restores.
				object o = UnityEngine.Object.Instantiate(cube);
				RuntimeServices.SetProperty(RuntimeServices.Invoke(o, "GetComponent", new object[] { "CubeScript" }), "letter", letter);
				Transform transform1 = this.transform.Find(turn.ToString());
				object obj7 = RuntimeServices.GetProperty(o, "transform");
				RuntimeServices.SetProperty(obj7, "parent", transform1);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1] { new UnityRuntimeServices.MemberValueTypeChange(o, "transform", obj7) });
				Vector3 position1 = new Vector3(1f, 1f, 1f);
				object obj8 = RuntimeServices.GetProperty(o, "transform");
				RuntimeServices.SetProperty(obj8, "localScale", position1);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1] { new UnityRuntimeServices.MemberValueTypeChange(o, "transform", obj8) });
				Vector3 vector7 = new Vector3(0f, 0f, 90f);
				object obj9 = RuntimeServices.GetProperty(o, "transform");
				RuntimeServices.SetProperty(obj9, "localEulerAngles", vector7);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1] { new UnityRuntimeServices.MemberValueTypeChange(o, "transform", obj9) });
				Vector3 value1 = pos;
				object obj10 = RuntimeServices.GetProperty(o, "transform");
				RuntimeServices.SetProperty(obj10, "localPosition", value1);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1] { new UnityRuntimeServices.MemberValueTypeChange(o, "transform", obj10) });
				RuntimeServices.SetProperty(o, "name", "Cube");
				RuntimeServices.SetProperty(RuntimeServices.Invoke(o, "GetComponent", new object[1] {"CubeScript"}), "startCube", true);
				UnityEngine.Object.Destroy(initiator.gameObject);
			}
        }
    }

    public void FixedUpdate()
    {
        // Eases the camera focus 10% of the remaining distance each physics step toward the board
        // centre.
        if (focus.position != centre)
        {
            focus.position = Vector3.Lerp(focus.position, centre, 0.1f);
        }
        float value;
        Vector3 vector;
        float value2;
        Vector3 vector2;
        // Eases the current rack 10% of the way to flat each physics step.
        if (cur.localEulerAngles.x != 0f)
        {
            value = Mathf.Lerp(cur.localEulerAngles.x, 0f, 0.1f);
            vector = cur.localEulerAngles;
            vector.x = value;
            cur.localEulerAngles = vector;
        }
        // With one player, pas and cur are the same rack, so the player check stops the two
        // easings from pulling it in opposite directions.
        if (pas.localEulerAngles.x != 30f && players > 1)
        {
            value2 = Mathf.Lerp(pas.localEulerAngles.x, 30f, 0.1f);
            vector2 = pas.localEulerAngles;
            vector2.x = value2;
            pas.localEulerAngles = vector2;
        }
    }

    /// <summary>
    /// Starts holding a tile. The indicator stays invisible until the ray in Update first lands on
    /// a box, and the letter, texture and rack slot are kept for placing or returning it.
    /// </summary>
    public void Pick(string s, Vector3 v, Texture t)
	{
		initiator = (Transform)UnityEngine.Object.Instantiate(indicator);
		initiator.localScale = new Vector3(0f, 0f, 0f);
		initiator.renderer.material.mainTexture = t;
		letter = s;
		pos = v;
	}

	/// <summary>
	/// Averages the positions of every box-tagged object. For example, boxes at (0,0,0) and (2,0,0)
	/// give a centre of (1,0,0).
	/// </summary>
	public void SetView()
	{
		int num = 0;
		centre = Vector3.zero;
		GameObject[] gameObjectsWithTag = GameObject.FindGameObjectsWithTag("Box");
		foreach (GameObject gameObject in gameObjectsWithTag)
		{
			num++;
			centre += gameObject.transform.position;
		}
		centre = new Vector3(centre.x / num, centre.y / num, centre.z / num);
	}

	public void Points(int p)
	{
		// Parses the current player's score text, adds p, and writes the sum back. For example,
		// "12" with p = 5 becomes "17".
		RuntimeServices.SetProperty(cur.Find("Score").GetComponent("TextMesh"), "text", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.Invoke(typeof(UnityBuiltins), "parseInt", new object[1] {RuntimeServices.GetProperty(cur.Find("Score").GetComponent("TextMesh"), "text")}), p).ToString());
		checkers--;
		if (checkers == 0)
		{
			NextTurn();
		}
	}

	/// <summary>
	/// Shuffles the current rack by giving each of its seven cubes a distinct x offset from -0.3 to
	/// 0.3, which yields a random permutation.
	/// </summary>
	public void Scramble()
	{
		UnityScript.Lang.Array array = new UnityScript.Lang.Array(-0.3f, -0.2f, -0.1f, 0f, 0.1f, 0.2f, 0.3f);
		for (int i = 1; i <= 7; i++)
		{
			// The upper bound is exclusive, so the index always falls inside the 8 - i offsets
			// still left. On the last pass that is 0 of 1.
			int num = UnityEngine.Random.Range(0, 8 - i);
			Transform transform = cur.Find("Cube");
			Vector3 vector = transform.localPosition;
			float value = RuntimeServices.UnboxSingle(array[num]);
			vector.x = value;
			transform.localPosition = vector;
			// The rename stops the next Find("Cube") from returning the same cube again.
			transform.name = "ShiftedCube";
			array.RemoveAt(num);
		}
		// The second loop restores the names, so later lookups find all seven cubes as "Cube".
		for (int j = 1; j <= 7; j++)
		{
			cur.Find("ShiftedCube").name = "Cube";
		}
	}

	/// <summary>
	/// Puts every box's letter multiplier back to 1. NextTurn runs it half a second after a
	/// committed turn.
	/// </summary>
	public void ToReset()
	{
		GameObject[] gameObjectsWithTag = GameObject.FindGameObjectsWithTag("Box");
		foreach (GameObject gameObject in gameObjectsWithTag)
		{
			if (RuntimeServices.ToBool(gameObject.GetComponent("CubeScript")))
			{
				RuntimeServices.SetProperty(gameObject.GetComponent("CubeScript"), "multiplier", 1);
			}
		}
	}

	/// <summary>
	/// Reverses the newest placement: rebuilds its letter as a rack cube under the current turn's
	/// rack, at the slot of the replacement cube, then destroys that placement's box, replacement
	/// cube and checker.
	/// </summary>
	public void undo()
	{
		object o = UnityEngine.Object.Instantiate(cube);
		// The letter and slot are read from index 0 before the Shift calls below remove those
		// entries.
		RuntimeServices.SetProperty(RuntimeServices.Invoke(o, "GetComponent", new object[1] {"CubeScript"}), "letter", RuntimeServices.GetProperty(RuntimeServices.Invoke(undoBoxes[0], "GetComponent", new object[1] {"CubeScript"}), "letter"));
		Transform transform = this.transform.Find(turn.ToString());
		object obj = RuntimeServices.GetProperty(o, "transform");
		RuntimeServices.SetProperty(obj, "parent", transform);
		UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1] {new UnityRuntimeServices.MemberValueTypeChange(o, "transform", obj)});
		Vector3 vector = new Vector3(1f, 1f, 1f);
		object obj2 = RuntimeServices.GetProperty(o, "transform");
		RuntimeServices.SetProperty(obj2, "localScale", vector);
		UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1] {new UnityRuntimeServices.MemberValueTypeChange(o, "transform", obj2)});
		Vector3 vector2 = new Vector3(0f, 0f, 90f);
		object obj3 = RuntimeServices.GetProperty(o, "transform");
		RuntimeServices.SetProperty(obj3, "localEulerAngles", vector2);
		UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1] {new UnityRuntimeServices.MemberValueTypeChange(o, "transform", obj3)});
		object value = RuntimeServices.GetProperty(RuntimeServices.GetProperty(undoCubes[0], "transform"), "localPosition");
		object obj4 = RuntimeServices.GetProperty(o, "transform");
		RuntimeServices.SetProperty(obj4, "localPosition", value);
		UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1] {new UnityRuntimeServices.MemberValueTypeChange(o, "transform", obj4)});
		RuntimeServices.SetProperty(o, "name", "Cube");
		RuntimeServices.SetProperty(RuntimeServices.Invoke(o, "GetComponent", new object[1] {"CubeScript"}), "startCube", true);
		UnityEngine.Object.Destroy((UnityEngine.Object)undoBoxes.Shift());
		UnityEngine.Object.Destroy((UnityEngine.Object)undoCubes.Shift());
		UnityEngine.Object.Destroy((UnityEngine.Object)undoChecks.Shift());
	}

	/// <summary>
	/// Commits the turn when no reprimand object exists. Otherwise it counts a wrong and undoes
	/// every placement of this turn.
	/// </summary>
	public void NextTurn()
	{
		if (!GameObject.Find("Reprimand(Clone)"))
		{
			GameObject[] gameObjectsWithTag = GameObject.FindGameObjectsWithTag("ToDestroy");
			foreach (GameObject obj in gameObjectsWithTag)
			{
				UnityEngine.Object.Destroy(obj);
			}
			Invoke("ToReset", 0.5f);
			pas = transform.Find(turn.ToString());
			// Wraps after the last player. For example, with 3 players, turn 3 is followed by turn
			// 1.
			if (turn == players)
			{
				turn = 1;
			}
			else
			{
				turn++;
			}
			cur = transform.Find(turn.ToString());
			// Delayed call that appends the finished player's score line, using pas as set just
			// above.
			Invoke("Score", 0.1f);
			// Clearing the undo arrays makes this turn's placements permanent, so Backspace cannot
			// reach back into it.
			undoBoxes.Clear();
			undoCubes.Clear();
			undoChecks.Clear();
			wrongs = 0;
		}
		else
		{
			wrongs++;
			// The fourth consecutive wrong schedules Totaka 75 seconds later, and a fifth cancels
			// it before it can play.
			if (wrongs == 4)
			{
				Invoke("Totaka", 75f);
			}
            if (wrongs > 4)
            {
                CancelInvoke("Totaka");
            }
            // Each undo shifts one entry off undoBoxes, so the loop ends once every placement of
            // the turn has been reversed.
            while (undoBoxes.length > 0)
            {
                undo();
            }
            // The undone boxes go only at the end of this frame, so the view is recentred later.
            Invoke("SetView", 0.1f);
		}
	}

	public void Score()
	{
        // Appends a line such as "\nPlayer 2: 17\n" for the previous player to the Scores GUI
        // text, so the text builds up a running history.
        GameObject.Find("Scores").guiText.text = (string) RuntimeServices.Coerce(RuntimeServices.InvokeBinaryOperator("op_Addition", GameObject.Find("Scores").guiText.text, RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("\n", "Player "), pas.name), ": "), RuntimeServices.GetProperty(pas.Find("Score").GetComponent("TextMesh"), "text")), "\n")), typeof(string));
	}

	/// <summary>
	/// Plays this object's audio source; only reached through the delayed call NextTurn schedules.
	/// </summary>
	public void Totaka()
	{
		audio.Play();
	}

	public void Main()
	{
	}
}
