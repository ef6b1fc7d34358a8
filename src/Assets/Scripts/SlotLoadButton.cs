/*
 * Loads the save game of the slot it sits in. A mouse release, or a first touch ending over its
 * GUI texture, runs OnMouseUp, which leaves the menu, resumes play and hands the slot number to
 * MainGameScript.
 */
using UnityEngine;

/// <summary>
/// SlotLoadButton: lädt den Spielstand seines Slots (wie SlotDeleteButton das Löschen startet).
/// </summary>
public class SlotLoadButton : MonoBehaviour
{
	public virtual void Update()
	{
		if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Ended && gameObject.guiTexture.HitTest(Input.touches[0].position)) OnMouseUp();
	}

	public virtual void OnMouseUp()
	{
		SaveSlotFunctions slot = (SaveSlotFunctions)transform.parent.GetComponent(typeof(SaveSlotFunctions));
		// Does nothing while menu input is blocked, while not synced, or while the slot shows its
		// delete button.
		if (Data.blockMenuInput || !Data.sync || slot.deleteButton.activeSelf) return;
		MainGameScript MGS = (MainGameScript)GameObject.Find("Main").GetComponent(typeof(MainGameScript));
		Data.menu = false;
		MGS.TooltipTopAlwaysVisible = true;
		MGS.BlockPlayerInput(false);
		MGS.playMode = true;
		Time.timeScale = 1;
		Data.clickRecognized = true;
		((MenuLoadSavePanel)transform.parent.parent.parent.GetComponent(typeof(MenuLoadSavePanel))).Hide();
		MGS.LoadFromSlot(slot.slot);
	}
}
