/*
 * Delete button for a save slot: releasing on it activates the requester with this slot and code 2
 * and shows the plane.
 */
using UnityEngine;

[System.Serializable]
/// <summary>
/// Slot delete button.
/// </summary>
public class SlotDeleteButton : MonoBehaviour {

	public int slot;
	public GameObject requester;
	public GameObject plane;
	public bool clicked;

	public void Start () {
	}
	
	public void Update(){
		// Two left releases outside the button are needed: the first sets clicked below, and the
		// second crossfades the parent back and deactivates this button.
		if(Input.GetMouseButtonUp(0) && !gameObject.guiTexture.HitTest(Input.mousePosition) && gameObject.activeSelf && clicked){ 
				clicked = false;
				gameObject.transform.parent.gameObject.animation.CrossFade("SaveSlotNormal");
				gameObject.SetActive(false); 
		}
		if(Input.GetMouseButtonUp(0) && !gameObject.guiTexture.HitTest(Input.mousePosition) && gameObject.activeSelf){ 
			clicked = true;}
	}

	public void OnMouseUp(){
		requester.SetActive(true);
		(requester.GetComponent(typeof(SaveRequest)) as SaveRequest).Request(slot,2);
		plane.SetActive(true);
	}
}
