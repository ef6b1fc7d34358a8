using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// MG_Sirius: Sternbild-Rätsel. Load("Zeile,a-b,c-d,..."): die Zeile, die gesetzt wird, und die Lösung (die Verbindungen der Sterne).
/// Ein Startklick auf einen Stern und ein Endklick auf einen anderen verbinden die beiden (ein zweites Mal: trennen).
/// Sind genau die Verbindungen der Lösung gezogen, wird Spalte 3 der Zeile "true".
/// </summary>
public class MG_Sirius : MonoBehaviour
{
	public int row;
	public int startStar = -1;
	public List<string> solution = new List<string>();
	public List<string> joins = new List<string>();

	/// <summary>
	/// Puts the smaller star first, so 5 to 2 and 2 to 5 both give "2-5" and a link has one key.
	/// </summary>
	private static string Join(int a, int b)
	{
		return Mathf.Min(a, b) + "-" + Mathf.Max(a, b);
	}

	public virtual void Load(string para)
	{
		string[] p = para.Split(',');
		row = int.Parse(p[0]);
		solution.Clear();
		joins.Clear();
		for (int i = 1; i < p.Length; i++)
		{
			string[] ab = p[i].Split('-');
			// Solution entries get the same ordering, so the data may list either end first.
			solution.Add(Join(int.Parse(ab[0]), int.Parse(ab[1])));
		}
		startStar = -1;
	}

	public virtual void StartAt(int star)
	{
		startStar = star;
	}

	public virtual void EndAt(int star)
	{
		if (startStar == -1 || startStar == star) return;
		string join = Join(startStar, star);
		// A second join of the same pair removes it, so joins never holds a pair twice.
		if (!joins.Remove(join)) joins.Add(join);
		startStar = -1;
		// Solved only when both sets match; an extra link blocks it until it is removed again.
		if (joins.Count == solution.Count && solution.TrueForAll(joins.Contains)) Data.aObj[row, 3] = "true";
	}
}
