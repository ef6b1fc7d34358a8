using UnityEngine;

/// <summary>
/// MG_Coin: Münz-Rätsel. Load("Zeile,f0,f1,..."): die Zeile, die gesetzt wird, und die Lösung (das Feld jeder Münze).
/// Ein Startklick wählt eine Münze, ein Endklick legt sie auf ein Feld. Liegen alle Münzen auf ihrem Feld,
/// wird Spalte 3 der Zeile "true".
/// </summary>
public class MG_Coin : MonoBehaviour
{
	public int row;
	public int selectedCoin = -1;
	public int[] solution = new int[0];
	/// <summary>
	/// Slot of each coin, -1 while the coin lies on no slot; Load sets every entry to -1.
	/// </summary>
	public int[] slots = new int[0];

	public virtual void Load(string para)
	{
		// "4,2,0,1" gives row 4 and three coins that belong on slots 2, 0 and 1; a non-numeric
		// field makes int.Parse throw.
		string[] p = para.Split(',');
		row = int.Parse(p[0]);
		solution = new int[p.Length - 1];
		slots = new int[solution.Length];
		for (int i = 1; i < p.Length; i++) { solution[i - 1] = int.Parse(p[i]); slots[i - 1] = -1; }
		selectedCoin = -1;
	}

	public virtual void Select(int coin)
	{
		selectedCoin = coin;
	}

	public virtual void PlaceOn(int slot)
	{
		if (selectedCoin == -1) return;
		// A slot holds at most one coin: any coin already on it goes back to -1 before the
		// selected one is placed.
		for (int i = 0; i < slots.Length; i++) if (slots[i] == slot) slots[i] = -1;
		slots[selectedCoin] = slot;
		selectedCoin = -1;
		// Checked after every placement; a coin index at or past the solution length throws before
		// this.
		if (System.Linq.Enumerable.SequenceEqual(slots, solution)) Data.aObj[row, 3] = "true";
	}
}
