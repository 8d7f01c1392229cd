/*
 * Shows a message that word is not in the dictionary. Its text offset eases toward -10, and after
 * 4 s it rises toward 30. The message is destroyed at 5 s.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Reprimand : MonoBehaviour
{
	private int Target = -10;

	public string word = string.Empty;

	public void Start()
	{
		// The text is built once, so word must be assigned before Start runs.
		this.guiText.text = RuntimeServices.op_Addition(this.word, " isn't in the scrabble dictionary!");
		this.Invoke("Up", 4);
		this.Invoke("Destro", 5);
	}

	public void FixedUpdate()
	{
		Vector2 pos = this.guiText.pixelOffset;
		// Each physics step covers 5% of the remaining gap to Target.
		pos.y = Mathf.Lerp(this.guiText.pixelOffset.y, this.Target, 0.05f);
		this.guiText.pixelOffset = pos;
	}

	public void Up()
	{
		this.Target = 30;
	}

	public void Destro()
	{
		UnityEngine.Object.Destroy(this.gameObject);
	}

	public void Main()
	{
	}
}
