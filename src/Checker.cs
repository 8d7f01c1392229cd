/*
 * Drives one scanning marker through numbered stages to read and score a word. Main schedules
 * Upstage after 0.2 s. Upstage raises stage, clears the Begin/End flags and lifts the object 100
 * units, and down puts it back 0.1 s later. Return sets stage 2: the marker steps along negative z
 * until it reaches Begin. It then steps forward, collecting Box letters and score until End. There
 * the word is checked against Scrabble's dict, and is either scored or reprimanded before the
 * marker is destroyed.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Checker : MonoBehaviour
{
	public GameObject reprimand;

	/// <summary>
	/// Word multiplier that is applied to the whole score at End. 2W and 3W squares multiply it, so
	/// passing one of each gives 6.
	/// </summary>
	private int multiplier = 1;

	public int stage = 0;

	public int stop = 0;

	public bool begin;

	public bool end;

	public int score;

	private GameObject marked;

	public string word = string.Empty;

	public void OnTriggerEnter(Collider other)
	{
		// Each Box adds its value times its own multiplier and appends its letter. For example,
		// value 3 with multiplier 2 adds 6.
		if (other.name == "Box" && stage == 3)
		{
			this.score = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Addition", this.score, RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.GetProperty(other.GetComponent("CubeScript"), "value"), RuntimeServices.GetProperty(other.GetComponent("CubeScript"), "multiplier"))));
			this.word = (string)RuntimeServices.Coerce(RuntimeServices.InvokeBinaryOperator("op_Addition", this.word, RuntimeServices.GetProperty(other.GetComponent("CubeScript"), "letter")), typeof(string));
		}
		// A square counts only when it has no "Point light" child, and it is tagged ToDestroy once
		// used.
		if (other.name == "2W" && stage == 3 && !other.transform.Find("Point light"))
		{
			this.multiplier *= 2;
			other.gameObject.tag = "ToDestroy";
		}
		if (other.name == "3W" && stage == 3 && !other.transform.Find("Point light"))
		{
			this.multiplier *= 3;
			other.gameObject.tag = "ToDestroy";
		}
		if (other.name == "Begin")
		{
			this.begin = true;
			this.stop = this.stop + 1;
		}
		if (other.name == "End")
		{
			this.end = true;
			this.stop = this.stop + 1;
		}
		// Remembers the last trigger that shares this object's tag. At End it is destroyed and
		// Scrabble's checkers drops by one.
		if (stage > 1 && (other.tag == this.tag))
		{
			this.marked = other.gameObject;
		}
		if (stage == 1 && other.name == "Checker")
		{
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}

	public void OnTriggerExit(Collider other)
	{
		if (other.name == "Begin")
		{
			this.begin = false;
			// Leaving Begin or End clears the count, so stage 1 reaches stop 2 only through two
			// entries with no exit between them.
			this.stop = 0;
		}
		if (other.name == "End")
		{
			this.end = false;
			this.stop = 0;
		}
	}

	public void Upstage()
	{
		this.stop = 0;
		this.stage = this.stage + 1;
		this.begin = false;
		this.end = false;
		float currentY = this.transform.position.y;
		Vector3 position = this.transform.position;
		float newY = currentY + 100;
		position.y = newY;
		this.transform.position = position;
		this.Invoke("down", 0.1f);
	}

	public void down()
	{
		float currentY = this.transform.position.y;
		Vector3 position = this.transform.position;
		float newY = currentY - 100;
		position.y = newY;
		this.transform.position = position;
	}

	public void Update()
	{
		// Return sets stage 2 whatever the current stage is.
		if (Input.GetKeyDown("return"))
		{
			this.stage = 2;
		}
	}

	public void FixedUpdate()
	{
		if (this.stop == 2 && this.stage == 1)
		{
			UnityEngine.Object.Destroy(this.gameObject);
		}
		// The stage-2 branch below sets stage 4, but that value is only acted on in the next step,
		// where it becomes 3, because this block runs first.
		if (this.stage == 3 || this.stage == 4)
		{
			this.stage = 3;
			if (this.end)
			{
				if (this.marked)
				{
					UnityEngine.Object.Destroy(this.marked);
					RuntimeServices.SetProperty(GameObject.Find("Camera").GetComponent("Scrabble"), "checkers", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(GameObject.Find("Camera").GetComponent("Scrabble"), "checkers"), 1));
				}
				object dict = RuntimeServices.GetProperty(GameObject.Find("Camera").GetComponent("Scrabble"), "dict");
				// The lowercased word is removed from the dictionary text. A blank line appears
				// when the word filled a whole line, e.g. "ant\ncat\ndog" minus "cat" gives
				// "ant\n\ndog".
				dict = UnityRuntimeServices.Invoke(dict, "Replace", new object[] { this.word.ToLower(), string.Empty }, typeof(MonoBehaviour));
				object blankLine = UnityRuntimeServices.Invoke(dict, "IndexOf", new object[] { "\n\n" }, typeof(MonoBehaviour));
				if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", blankLine, -1)))
				{
					UnityRuntimeServices.Invoke(GameObject.Find("Camera").GetComponent("Scrabble"), "Points", new object[] { this.score * this.multiplier }, typeof(MonoBehaviour));
					GameObject.Find("Scores").guiText.text = RuntimeServices.op_Addition(GameObject.Find("Scores").guiText.text, RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("\n", this.word), ": "), (this.score * this.multiplier).ToString()));
				}
				else
				{
					// Otherwise a reprimand shows the word, and Points is called with 0.
					object message = Instantiate(this.reprimand);
					RuntimeServices.SetProperty(RuntimeServices.Invoke(message, "GetComponent", new object[] { "Reprimand" }), "word", this.word);
					UnityRuntimeServices.Invoke(GameObject.Find("Camera").GetComponent("Scrabble"), "Points", new object[] { 0 }, typeof(MonoBehaviour));
				}
				UnityEngine.Object.Destroy(this.gameObject);
			}
			else
			{
				this.transform.Translate(0, 0, 1);
			}
		}
		if (this.stage == 2)
		{
			// The marker moves 1 per physics step until it reaches Begin, then moves 2 more and
			// enters stage 4.
			if (this.begin)
			{
				this.transform.Translate(0, 0, -2);
				this.stage = 4;
			}
			else
			{
				this.transform.Translate(0, 0, -1);
			}
		}
	}

	public void Main()
	{
		this.Invoke("Upstage", 0.2f);
		this.gameObject.AddComponent(typeof(Rigidbody));
		this.rigidbody.useGravity = false;
	}
}
