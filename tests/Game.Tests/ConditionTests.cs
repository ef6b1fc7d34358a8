/*
 * Checks condition parsing against a tiny static object table, one test at a time.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ConditionTests
{
	static Interpreter Interpreter()
	{
		Engine.Reset();
		Data.aObj = new string[4, 16];
		Data.aObj[1, 3] = "true";
		Data.aObj[2, 3] = "3";
		Data.aObj[3, 3] = "false";
		return new GameObject("PanelInventory").AddComponent<Interpreter>();
	}

	/// <summary>
	/// Row 1 holds true, row 2 holds 3 and row 3 holds false, so "2==3" holds because row 2's value
	/// equals 3, and "!3" holds because row 3 is false.
	/// </summary>
	[Theory]
	[InlineData("1", true)]
	[InlineData("!3", true)]
	[InlineData("2==3", true)]
	[InlineData("2 == 4", false)]
	[InlineData("2!=4", true)]
	[InlineData("2>3", false)]
	[InlineData("2<4", true)]
	[InlineData("1&&!3", true)]
	[InlineData("3||1", true)]
	[InlineData("true", true)]
	public void ConditionsCompareColumnThree(string condition, bool expected)
	{
		Assert.Equal(expected, Interpreter().auswert(condition));
	}
}
