/*
 * Menu button that eases toward Target and moves 1 closer on hover. Each frame it also eases the
 * "Ctrls" object's z toward m. A click toggles its own and the Instructions panel positions, and
 * Escape quits.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Controls : MonoBehaviour
{
	public Instructions Instructions;

	public float m = -3.6f;

	public Vector3 Target = new Vector3(0, 0, 0);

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
		// Lerp with Time.deltaTime * 5 covers a fraction of the remaining gap each frame, about
		// 0.08 at 60 frames per second.
		transform.position = Vector3.Lerp(transform.position, target, Time.deltaTime * 5);
		Vector3 pos = GameObject.Find("Ctrls").transform.position;
		pos.z = Mathf.Lerp(GameObject.Find("Ctrls").transform.position.z, this.m, Time.deltaTime * 5);
		GameObject.Find("Ctrls").transform.position = pos;
		if (Input.GetKeyDown("escape"))
		{
			Application.Quit();
		}
	}

	public void OnMouseDown()
	{
		// Exact float equality holds because n is only ever assigned these same literals.
		if (this.Instructions.n == -2.56f)
		{
			this.Instructions.n = 0;
		}
		else
		{
			this.Instructions.n = -2.56f;
		}
		this.Instructions.m = -5;
		// m starts at -3.6, so the first click gives 2.662 and the next gives -5.
		if (this.m == 2.662f)
		{
			this.m = -5;
		}
		else
		{
			this.m = 2.662f;
		}
	}

	public void Main()
	{
		this.Target = this.transform.position;
	}
}
