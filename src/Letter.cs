/*
 * Turns its object every frame so that its forward axis points at target.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Letter : MonoBehaviour
{
	public Transform target;

	public void Update()
	{
		transform.LookAt(target);
	}

	public void Main()
	{
	}
}
