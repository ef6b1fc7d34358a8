/*
 * Stores diary entries as text ids in numbered sections and pages through them as one list: all
 * sections in order, then the help pages, rebuilt on each Jump. currentPage indexes that flat
 * list, so adding or removing entries shifts every later page. Save and Load turn the sections and
 * help pages into text and back.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// MenuDiaryPanel: das Tagebuch. Einträge sind Text-Ids (Data.aText), nach Abschnitten geordnet; jeder Eintrag ist eine Seite.
/// Dazu die Hilfeseiten (Spielhilfe und Lösungsweg).
/// </summary>
public class MenuDiaryPanel : MonoBehaviour
{
	public MainGameScript MGS;
	public GameObject pageText;
	public GameObject pageNumber;

	public List<List<int>> sections = new List<List<int>>();
	public List<int> helpPages = new List<int>();
	public int currentPage;
	public bool visible;

	public virtual void Start()
	{
		MGS = (MainGameScript)GameObject.Find("Main").GetComponent(typeof(MainGameScript));
	}

	/// <summary>
	/// Pads sections with empty lists up to index, so a later section can be filled before earlier
	/// ones exist; Section(3) on two sections adds two empty ones, and a negative index throws.
	/// </summary>
	private List<int> Section(int index)
	{
		while (sections.Count <= index) sections.Add(new List<int>());
		return sections[index];
	}

	private List<int> Pages()
	{
		List<int> pages = new List<int>();
		foreach (List<int> s in sections) pages.AddRange(s);
		pages.AddRange(helpPages);
		return pages;
	}

	public virtual void Add(int entry, int index)
	{
		Add(entry, index, false);
	}

	public virtual void Add(int entry, int index, bool animate)
	{
		if (!Section(index).Contains(entry)) Section(index).Add(entry);
	}

	public virtual void Insert(int entry, int index, int position, bool animate)
	{
		List<int> s = Section(index);
		// Removing first turns an insert of a present id into a move, and the clamp sends a
		// position past either end to the start or the end.
		s.Remove(entry);
		s.Insert(Mathf.Clamp(position, 0, s.Count), entry);
	}

	public virtual void Show(int index)
	{
		visible = true;
		Vector3 pos = MGS.Cam2D.transform.position;
		pos.z += 200;
		transform.position = pos;
		int page = 0;
		// The section's first page is the entry count of all earlier sections: sections of 3 and 2
		// entries with index 2 give page 5; an index past the last section gives the first help
		// page, or through Jump's clamp the last page.
		for (int i = 0; i < index && i < sections.Count; i++) page += sections[i].Count;
		Jump(page);
	}

	public virtual void Hide()
	{
		visible = false;
		Vector3 pos = transform.position;
		pos.x = MGS.Cam2D.transform.position.x + 12000;
		pos.z = 300;
		transform.position = pos;
	}

	public virtual void Jump()
	{
		Jump(currentPage);
	}

	public virtual void Jump(int page)
	{
		List<int> pages = Pages();
		// Max keeps the range valid with no pages, which leaves currentPage 0 and both texts
		// empty.
		currentPage = Mathf.Clamp(page, 0, System.Math.Max(pages.Count - 1, 0));
		pageText.guiText.text = pages.Count > 0 ? Data.aText[pages[currentPage]] : string.Empty;
		pageNumber.guiText.text = pages.Count > 0 ? (currentPage + 1) + "/" + pages.Count : string.Empty;
	}

	public virtual void JumpToFirstPage()
	{
		Jump(0);
	}

	public virtual void JumpToLastPage()
	{
		Jump(Pages().Count - 1);
	}

	public virtual void CleanDiary()
	{
		sections.Clear();
		currentPage = 0;
	}

	public virtual void CleanDiary(int index)
	{
		Section(index).Clear();
	}

	//entfernt den Eintrag (Text-Id) aus allen Abschnitten
	public virtual void CleanPointer(int entry)
	{
		foreach (List<int> s in sections) s.Remove(entry);
	}

	public virtual void SetWalkthrough(int[] entries)
	{
		helpPages = new List<int>(entries);
	}

	public virtual void InitHelpPages(int first, int last)
	{
		helpPages.Clear();
		for (int i = first; i <= last; i++) helpPages.Add(i);
	}

	public virtual void NoHelp()
	{
		helpPages.Clear();
	}

	/// <summary>
	/// Tagebuch im Spielstand: Abschnitte mit ";" getrennt, Einträge mit ",", nach "/" die Hilfeseiten.
	/// </summary>
	public virtual string Save()
	{
		List<string> s = new List<string>();
		foreach (List<int> section in sections) s.Add(string.Join(",", section));
		// Empty sections stay as empty fields: sections [1,2], [] and [5] with help pages 9 and 10
		// give 1,2;;5/9,10, which Load reads back the same.
		return string.Join(";", s) + "/" + string.Join(",", helpPages);
	}

	public virtual void Load(string data)
	{
		CleanDiary();
		helpPages.Clear();
		string[] parts = data.Split('/');
		string[] s = parts[0].Split(';');
		for (int i = 0; i < s.Length; i++)
			foreach (string e in s[i].Split(','))
				if (e != string.Empty) Section(i).Add(int.Parse(e));
		if (parts.Length > 1)
			foreach (string e in parts[1].Split(','))
				if (e != string.Empty) helpPages.Add(int.Parse(e));
	}
}
