using UnityEngine;

/// <summary>
/// MG_Safe: Tresor-Rätsel. Load("Zeile,z0,z1,..."): die Zeile, die gesetzt wird, und die Lösung (eine Ziffer je Rad).
/// Jeder Klick auf ein Rad (MG_Safe_Button) dreht es um eine Ziffer weiter. Stehen alle Räder auf der Lösung,
/// wird Spalte 3 der Zeile "true", so dass if() im Drehbuch es sieht.
/// </summary>
public class MG_Safe : MonoBehaviour
{
	public int row;
	public int digits = 10;
	public int[] solution = new int[0];
	/// <summary>
	/// Dials start at 0 after Load; a solution digit outside 0..digits-1 is never reached.
	/// </summary>
	public int[] dials = new int[0];

	public virtual void Load(string para)
	{
		string[] p = para.Split(',');
		row = int.Parse(p[0]);
		solution = new int[p.Length - 1];
		for (int i = 1; i < p.Length; i++) solution[i - 1] = int.Parse(p[i]);
		dials = new int[solution.Length];
	}

	public virtual void Turn(int dial)
	{
		// Wraps after digits-1: a dial on 9 goes to 0. The check runs only here, so an all-zero
		// solution is met only after a full turn.
		dials[dial] = (dials[dial] + 1) % digits;
		if (System.Linq.Enumerable.SequenceEqual(dials, solution)) Data.aObj[row, 3] = "true";
	}
}
