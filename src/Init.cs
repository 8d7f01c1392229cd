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
		// Remembers the authored alpha as the fade-in ceiling, then starts fully transparent.
		this.n = this.renderer.material.color.a;
		int value = 0;
		Color color = this.renderer.material.color;
		float B;
		color.a = B = value;
		Color NewColor;
		this.renderer.material.color = NewColor = color;
	}

	public void Update()
	{
		// Alpha climbs by deltaTime, reaching 1 in one second, then is capped at the stored value.
		float g = this.renderer.material.color.a + Time.deltaTime;
		Color color = this.renderer.material.color;
		float B;
		color.a = B = g;
		Color NewColor;
		this.renderer.material.color = NewColor = color;
		if (this.renderer.material.color.a > this.n)
		{
			float value = this.n;
			Color value1 = this.renderer.material.color;
			float B1;
			value1.a = B1 = value;
			Color NewColor1;
			this.renderer.material.color = NewColor1 = value1;
		}
	}

	public void Main()
	{
	}
}
