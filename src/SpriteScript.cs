/*
 * Slides a GUI texture sideways over time: n grows 0.2 per second and drives both the x position
 * and the pixel inset.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class SpriteScript : MonoBehaviour
{

    public float n = 0f;

    public void Update()
	{
		Vector3 vector = transform.position;
		vector.x = n;
		transform.position = vector;
		Rect pixelInset = guiTexture.pixelInset;
		// For example, with n = 1.5 and an inset width of 100, the inset x is 50.
		pixelInset.x = (n - 1) * guiTexture.pixelInset.width;
		guiTexture.pixelInset = pixelInset;
		n += Time.deltaTime * 0.2f;
	}

	public void Main()
	{
	}
}
