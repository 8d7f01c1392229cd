/*
 * Fades the material in from transparent to its starting alpha. Alpha rises by deltaTime each
 * frame, so a stored alpha of 0.5 is reached after about 0.5 s.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Init : MonoBehaviour
{
	public float n = 0f;

	public void Start()
	{
		this.n = this.renderer.material.color.a;
		Color color = this.renderer.material.color;
		color.a = 0;
		this.renderer.material.color = color;
	}

	public void Update()
	{
		Color color = this.renderer.material.color;
		color.a = this.renderer.material.color.a + Time.deltaTime;
		this.renderer.material.color = color;
		// Caps the fade at the stored alpha, so the material never becomes more opaque than it
		// started.
		if (this.renderer.material.color.a > this.n)
		{
			color = this.renderer.material.color;
			color.a = this.n;
			this.renderer.material.color = color;
		}
	}

	public void Main()
	{
	}
}
