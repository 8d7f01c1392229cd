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
			Color color = this.guiTexture.color;
			color.a = this.guiTexture.color.a - 0.02f;
			this.guiTexture.color = color;
		}
	}

	public void Main()
	{
	}
}
