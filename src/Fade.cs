using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Fade : MonoBehaviour
{
	public void Update()
	{
		// Alpha drops 0.02 per frame; once it is no longer above zero the object is removed.
		if (this.guiTexture.color.a <= 0)
		{
			UnityEngine.Object.Destroy(this.gameObject);
		}
		else
		{
			float g = this.guiTexture.color.a - 0.02f;
			Color color = this.guiTexture.color;
			float B;
			color.a = B = g;
			Color NewColor;
			this.guiTexture.color = NewColor = color;
		}
	}

	public void Main()
	{
	}
}
