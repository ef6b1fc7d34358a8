using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DialogSystem: zeigt die freigeschalteten Antworten eines Dialogs (Zeilen vom Typ 6 mit Spalte 3 "true" nach der Dialogzeile) als Buttons.
/// </summary>
public class DialogSystem : MonoBehaviour
{
	public GameObject optionPrefab;
	public float firstLine = 0.11f;
	public float lineHeight = 0.045f;
	public int dialogIndex = -1;
	public List<GameObject> buttons = new List<GameObject>();

	public virtual void SetDialogOptions(int index)
	{
		// Old buttons are removed first, so repeated calls never stack options.
		DeleteButtons();
		dialogIndex = index;
		// Options are the rows directly after the dialog row. The scan stops at the end of the
		// table or at the first row whose type is not "6".
		for (int row = index + 1; row < Data.aObj.GetLength(0) && Data.aObj[row, 0] == "6"; row++)
		{
			if (Data.aObj[row, 3] != "true") continue;
			// Each shown option sits one lineHeight lower than the last. The third gets y = 0.11 -
			// 2 * 0.045 = 0.02, and skipped rows leave no gap.
			GameObject button = (GameObject)Instantiate(optionPrefab, new Vector3(0.5f, firstLine - buttons.Count * lineHeight, 10), Quaternion.identity);
			button.name = "Option" + row;
			button.transform.parent = transform;
			int textId;
			// A numeric column 6 is an index into Data.aText; any other value is shown as literal
			// text.
			button.guiText.text = int.TryParse(Data.aObj[row, 6], out textId) ? Data.aText[textId] : Data.aObj[row, 6];
			((DialogOption)button.GetComponent(typeof(DialogOption))).row = row;
			buttons.Add(button);
		}
	}

	public virtual void Hide()
	{
		foreach (GameObject button in buttons) button.SetActive(false);
	}

	//zeigt die Antworten wieder, mit den aktuellen Freischaltungen
	public virtual void ResetDialog()
	{
		// -1 means no dialog has been shown yet, so there is nothing to rebuild.
		if (dialogIndex != -1) SetDialogOptions(dialogIndex);
	}

	public virtual void DeleteButtons()
	{
		foreach (GameObject button in buttons) Destroy(button);
		buttons.Clear();
	}
}
