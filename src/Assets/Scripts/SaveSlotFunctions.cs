/*
 * Manages one save-slot tile. Init fills in the date, location text and picture. Update watches
 * for a press held over the tile for more than a second, then reveals the delete button and plays
 * the shake animation. Both animations share layer 1.
 */
using UnityEngine;

public class SaveSlotFunctions : MonoBehaviour {

	public int slot;
	/// <summary>
	/// timer is -1 while the tile is not pressed, otherwise the realtimeSinceStartup value when the
	/// press began.
	/// </summary>
	public float timer;

	public GameObject deleteButton;
	public GameObject saveButton;
	public GameObject loadButton;
	
	public bool deleteActive=false;
	public bool inGame=false;
	
	public int touchCount;
	

	
	public virtual void Start () {
		// With both clips on one layer, CrossFade to one fades out the other.
		transform.gameObject.animation["SaveSlotShake"].layer = 1; //http://unity3d.com/support/documentation/ScriptReference/Animation-layer.html
		transform.gameObject.animation["SaveSlotNormal"].layer = 1;
	}
	
	/// <summary>
	/// Resets the tile to the idle state after filling it: no press timing, delete button hidden,
	/// normal animation.
	/// </summary>
	public virtual void Init (int index, string datum, string ort, string picture) {
		Init(index, datum, ort, picture, false);
		timer = -1;
		deleteButton.SetActive(false);
		transform.gameObject.animation.CrossFade("SaveSlotNormal");
	}

	public virtual void Update () {
		//langes Drücken: der Slot wackelt und zeigt den Löschen-Button
		if (!Input.GetMouseButton(0) || !gameObject.guiTexture.HitTest(Input.mousePosition)) timer = -1;
		else if (timer < 0) timer = Time.realtimeSinceStartup;
		else if (Time.realtimeSinceStartup - timer > 1 && !deleteButton.activeSelf) {
			// realtimeSinceStartup ignores timeScale, so the press still works while time is
			// stopped. A press starting at 10.0 reveals the button after 11.0, and the activeSelf
			// check keeps CrossFade from firing every frame.
			deleteButton.SetActive(true);
			transform.gameObject.animation.CrossFade("SaveSlotShake");
		}
	}
	
	public virtual void Init (int index, string datum, string ort, string picture, bool inGame) {
		slot = index;
		((SlotDeleteButton)deleteButton.GetComponent(typeof(SlotDeleteButton))).slot = index;
		transform.FindChild("Text").guiText.text = datum;

		// A numeric ort is an object index whose column 6 holds a key. A numeric key indexes
		// aText, and any other non-blank key is shown as is. For example, "12" with aObj[12,6] =
		// "345" shows aText[345].
		int loId = -1;
		if (int.TryParse(ort, out loId))
		{
			var locationNameKey = Data.aObj[loId,6];
			if (locationNameKey.Trim()!=string.Empty)
			{
				var textId = 0;
				if (int.TryParse(locationNameKey, out textId))
					ort=Data.aText[textId];
				else
					ort=locationNameKey;
			}
		}
		transform.FindChild("Text2").guiText.text = ort;
		// An empty picture leaves the current texture unchanged; otherwise "ScreenPictures/" plus
		// the name is loaded from Resources.
		if (picture != string.Empty)
			transform.FindChild("Picturee").guiTexture.texture = (Texture)Resources.Load("ScreenPictures/" + picture);
		deleteButton.SetActive(false);
	}
	
	public virtual void  OnMouseUp (){
		// A release over the slot clears the shared flag that the request buttons set to true.
		Data.clickRecognized=false;
	}
} //class
