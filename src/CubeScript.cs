/*
 * Letter tile that draws a weighted random letter and shows the matching texture and value. A Box,
 * or a cube marked startCube, gets its letter on Start. Other cubes get it on the second Return
 * press, or on the first when Scrabble's players equals 1. Hovering a "Cube" greys it, and
 * clicking hands its letter, position and texture to Scrabble.Pick and removes it.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CubeScript : MonoBehaviour
{
	public int a = 0;

	public bool startCube = false;

	public int multiplier = 1;

	public string letter = string.Empty;

	/// <summary>
	/// Draw pool in which each repeat raises a letter's chance; E, with 12 copies, is the
	/// likeliest.
	/// </summary>
	private string letters = "AAAAAAAAABBCCDDDDEEEEEEEEEEEEFFGGGHHIIIIIIIIIJKLLLLMMNNNNNNOOOOOOOOPPQRRRRRRSSSSTTTTTTUUUUVVWWXYYZ";

	private string alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

	/// <summary>
	/// values[i] is the value given to alphabet[i].
	/// </summary>
	private int[] values = new int[] {
        1,
        3,
        3,
        2,
        1,
        4,
        2,
        4,
        1,
        8,
        5,
        1,
        3,
        1,
        1,
        3,
        10,
        1,
        1,
        1,
        1,
        4,
        4,
        8,
        4,
        10
    };

	public int value = 0;

	public Texture[] textures;

	public void Start()
	{
		if (this.startCube || this.name == "Box")
		{
			this.SetLetter();
		}
	}

	public void SetLetter()
	{
		this.startCube = true;
		if (this.letter == string.Empty)
		{
			// A preset letter is kept. The integer Range excludes its upper bound, so the index
			// stays inside the pool.
			this.letter = this.letters[UnityEngine.Random.Range(0, this.letters.Length)].ToString();
		}
		// Only the letter's first character is matched. textures needs an entry at every index of
		// alphabet that a letter can hit.
		for (int i = 0; i < this.alphabet.Length; i++)
		{
			if (this.alphabet[i] == this.letter[0])
			{
				this.renderer.material.mainTexture = this.textures[i];
				this.value = this.values[i];
			}
		}
	}

	public void OnMouseEnter()
	{
		if (this.name == "Cube" && this.startCube)
		{
			this.renderer.material.color = new Color(0.5f, 0.5f, 0.5f);
		}
	}

	public void OnMouseExit()
	{
		if (this.name == "Cube" && this.startCube)
		{
			this.renderer.material.color = new Color(1, 1, 1);
		}
	}

	public void OnMouseDown()
	{
		// A pick is ignored while an "Indicator(Clone)" object exists.
		if (this.name == "Cube" && this.startCube && !GameObject.Find("Indicator(Clone)"))
		{
			UnityRuntimeServices.Invoke(GameObject.Find("Camera").GetComponent("Scrabble"), "Pick", new object[] { this.letter, this.transform.localPosition, this.renderer.material.mainTexture }, typeof(MonoBehaviour));
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}

	public void Update()
	{
		if (Input.GetKeyDown("return") && !this.startCube)
		{
			// Counts Return presses, but only for cubes that have no letter yet.
			this.a = this.a + 1;
			if (this.a == 2 || RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(GameObject.Find("Camera").GetComponent("Scrabble"), "players"), 1))
			{
				this.SetLetter();
			}
		}
	}

	public void Main()
	{
	}
}
