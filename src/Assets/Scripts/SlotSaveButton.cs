using UnityEngine;

/// <summary>
/// SlotSaveButton: startet das Speichern in seinen Slot (wie SlotDeleteButton das Löschen); im Slot "Neuer Spielstand" wird angehängt.
/// </summary>
public class SlotSaveButton : MonoBehaviour
{
	public GameObject requester;

	public virtual void Update()
	{
		if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Ended && gameObject.guiTexture.HitTest(Input.touches[0].position)) OnMouseUp();
	}

	public virtual void OnMouseUp()
	{
		SaveSlotFunctions slot = (SaveSlotFunctions)transform.parent.GetComponent(typeof(SaveSlotFunctions));
		// With no SaveSlotFunctions parent this is the new-save entry. Its index is the current
		// save count, which SaveFromSlot appends.
		if (Data.blockMenuInput || (slot && slot.deleteButton.activeSelf)) return;
		requester.SetActive(true);
		((SaveRequest)requester.GetComponent(typeof(SaveRequest))).Request(slot ? slot.slot : Data.aSaveGames.length, 1);
	}
}
