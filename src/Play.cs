/*
 * Start menu that persists across scene loads. OnGUI edits the player count, rotation speed and
 * two toggles, and a click loads scene 1. Focus and MouseOrbit raise dest, and the menu destroys
 * itself when dest equals exactly 2.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Play : MonoBehaviour
{
	public bool useDict = true;

	public string Speed = "100";

	public int dest = 0;

	public string players = "2";

	public Vector3 Target = new Vector3(0, 0, 0);

	public bool constrainAxes = true;

	public void OnMouseEnter()
	{
		this.Target.z = this.Target.z - 1;
	}

	public void OnMouseExit()
	{
		this.Target.z = this.Target.z + 1;
	}

	public void Update()
	{
		Transform transform = this.transform;
		Vector3 target = this.Target;
		transform.position = Vector3.Lerp(transform.position, target, Time.deltaTime * 5);
		// Compared for equality, not with a greater-than test, so the object is removed only on
		// the frame when dest is exactly 2.
		if (this.dest == 2)
		{
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}

	public void OnMouseDown()
	{
		Application.LoadLevel(1);
	}

	public void OnGUI()
	{
		GUI.Label(new Rect(10, 10, 200, 20), "Number of players:");
		// Text fields accept at most 25 characters. Other components parse Speed and skip text
		// that is not a whole number.
		this.players = GUI.TextField(new Rect(120, 10, 30, 20), this.players, 25);
		this.constrainAxes = GUI.Toggle(new Rect(10, 30, 100, 30), this.constrainAxes, "Constrain Axes");
		GUI.Label(new Rect(10, 50, 200, 20), "Rotation Speed:");
		this.Speed = GUI.TextField(new Rect(100, 50, 30, 20), this.Speed, 25);
		this.useDict = GUI.Toggle(new Rect(10, 70, 100, 30), this.useDict, "Use Dictionary");
	}

	public void Main()
	{
		this.Target = this.transform.position;
		UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
	}
}
