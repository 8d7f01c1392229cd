/*
 * Checks smaller rules that the Jobs tests rest on, reusing its helpers through the static import:
 * words must match whole dictionary lines, letter bonuses are summed before the word bonus
 * multiplies, columns read from the top down, repeated rejections schedule or cancel a sound,
 * picking and undo are refused when they don't apply, and ClampAngle wraps once then clamps.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Jobs;

/// <summary>The rules that the jobs rest on.</summary>
public class Rules
{
	[Fact]
	public void OnlyWholeLinesOfTwoOrMoreLettersAreWords()
	{
		// With only cat in the dictionary, AT is rejected, so a word must match a whole line
		// rather than part of cat.
		Game(dictionary: "\ncat\n");
		Letters("T", "A");
		Place(-3);
		Assert.Empty(GameObject.FindGameObjectsWithTag("X"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("Y"));
		Assert.Single(GameObject.FindGameObjectsWithTag("Z"));
		Run("key return", "wait 10");
		Assert.Equal("AT isn't in the scrabble dictionary!", Get<GUIText>("Reprimand(Clone)").text);
	}

	[Fact]
	public void LetterBonusesAreSummedThenTheWordBonusMultiplies()
	{
		Game();
		Letters("T", "AC");
		// 2L lies under A and 2W under C, so C 3 + A 1×2 + T 1 = 6, doubled to 12; used bonuses
		// are removed and every multiplier resets to 1.
		GameObject.Find("2L").transform.position = new Vector3(0, 0, -1);
		GameObject.Find("2W").transform.position = new Vector3(0, 0, -2);
		Place(-3);
		Place(-2);
		Run("key return", "wait 50");
		Assert.Equal("\nCAT: 12\nPlayer 1: 12\n", Scores);
		Assert.Null(GameObject.Find("2W"));
		Assert.All(GameObject.FindGameObjectsWithTag("Box"), b => Assert.Equal(1, b.GetComponent<CubeScript>().multiplier));
	}

	[Fact]
	public void AColumnReadsFromTheTopDown()
	{
		Game(dictionary: "\nace\n");
		Letters("E", "CA");
		// After tilting the view, the two placements stack vertically and read A, C, E from the
		// top down, for 1 + 3 + 1 = 5.
		Run("axis Vertical -1 40", "wait 2");
		Place(-3);
		Place(-2);
		Run("key return", "wait 30");
		Assert.Equal("\nACE: 5\nPlayer 1: 5\n", Scores);
	}

	[Fact]
	public void FourthRejectionInARowSchedulesTheSoundAndTheFifthCancelsIt()
	{
		Scrabble scrabble = Game();
		// With wrongs preset to 3, one rejection makes four and schedules the sound; a fifth
		// before it plays cancels it, while a lone fourth lets it play.
		scrabble.wrongs = 3;
		Reject();
		Reject();
		Run("wait 3760");
		Assert.False(scrabble.audio.isPlaying);
		scrabble.wrongs = 3;
		Reject();
		Run("wait 3760");
		Assert.True(scrabble.audio.isPlaying);
	}

	private static void Reject()
	{
		Letters("A", "T");
		Place(-3);
		Run("key return", "wait 10");
	}

	[Fact]
	public void PickingIsRefusedWhileATileIsHeld()
	{
		Game();
		// The second pick is refused, leaving one indicator and six rack tiles.
		Run("mouse -0.3 -0.2", "click", "mouse 0.3 -0.2", "click", "wait 1");
		Assert.Single(Engine.objects, g => g.name == "Indicator(Clone)");
		Assert.Equal(6, Tiles().Length);
	}

	[Fact]
	public void UndoWithNothingPlacedDoesNothing()
	{
		Game();
		// Backspace with nothing placed leaves all seven tiles and creates no Cube clone.
		Run("key backspace", "wait 1");
		Assert.Equal(7, Tiles().Length);
		Assert.DoesNotContain(Engine.objects, g => g.name == "Cube(Clone)");
	}

	[Fact]
	public void ClampAngleWrapsOnceThenClamps()
	{
		// -370 wraps once to -10 and 400 to 40, both in range; 800 wraps only to 440 and clamps to
		// 80; -100 clamps to -20.
		Assert.Equal(-10, MouseOrbit.ClampAngle(-370, -20, 80));
		Assert.Equal(40, MouseOrbit.ClampAngle(400, -20, 80));
		Assert.Equal(80, MouseOrbit.ClampAngle(800, -20, 80));
		Assert.Equal(-20, MouseOrbit.ClampAngle(-100, -20, 80));
	}
}
