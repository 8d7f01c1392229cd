/*
 * Instructions button that works like Controls. It eases toward Target, and each frame it eases
 * the "Focus" object's x toward n and the "Howto" object's z toward m. A click toggles these
 * targets and sends the Controls panel to -5.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Instructions : MonoBehaviour
{
	public Controls Controls;

	public float m = -3.6f;

	public float n = -1.28f;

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
		transform.position = Vector3.Lerp(transform.position, target, Time.deltaTime * 5);
		Vector3 pos = GameObject.Find("Focus").transform.position;
		pos.x = Mathf.Lerp(GameObject.Find("Focus").transform.position.x, this.n, Time.deltaTime * 5);
		GameObject.Find("Focus").transform.position = pos;
		pos = GameObject.Find("Howto").transform.position;
		pos.z = Mathf.Lerp(GameObject.Find("Howto").transform.position.z, this.m, Time.deltaTime * 5);
		GameObject.Find("Howto").transform.position = pos;
	}

	public void OnMouseDown()
	{
		// n starts at -1.28, so the first click gives 2.56 and the next gives 0. Equality holds
		// because only these literals are ever assigned.
		if (this.n == 2.56f)
		{
			this.n = 0;
		}
		else
		{
			this.n = 2.56f;
		}
		// Pushes the Controls panel back so that both panels are not shown together.
		this.Controls.m = -5;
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
