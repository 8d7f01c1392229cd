/*
 * Spins its object by x, y and z degrees on each physics step, so the spin rate follows the fixed
 * timestep.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Rotate : MonoBehaviour
{
	public float x = 0f;

	public float y = 0f;

	public float z = 0f;

	public void FixedUpdate()
	{
		this.transform.Rotate(this.x, this.y, this.z);
	}

	public void Main()
	{
	}
}
