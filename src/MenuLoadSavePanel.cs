/*
 * Lists save games in a scrollable panel in front of the 2D camera. Show resets scrolling, builds
 * a slot for each entry in Data.aSaveGames plus a new-save slot on top, and enables scrolling
 * beyond five saves. Hide parks the panel away and destroys the slots. Update turns touch drags
 * and arrow keys into Scroll calls, which move the slot container 0.4 units per step, the same as
 * the row spacing.
 */
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class MenuLoadSavePanel : MonoBehaviour
{
	public float scrollIndex;
	public MainGameScript MGS;
	public GameObject saveSlotPrefab;
	public GameObject newSaveGameSlotPrefab;
	public GameObject slotScrollPanel;
	public GameObject btn_scroll_down;
	public GameObject btn_scroll_up;
	public bool isScrollable;
	public Vector3 scrollStartPosition;
	public Array testArray;
	public int slotCount;
	public MenuLoadSavePanel() {}
	
	
	public virtual void Start (
			) 
	{
		// Hands this panel to both scroll buttons and finds the main script whose camera Show and
		// Hide read.
		btn_scroll_down.GetComponent<GUI_Scroll_Load_Button>().setPanel(gameObject);
		btn_scroll_up.GetComponent<GUI_Scroll_Load_Button>().setPanel(gameObject);
		MGS = (MainGameScript)GameObject.Find("Main").GetComponent(typeof(MainGameScript));
		// testArray gets eleven entries, and only its length is read later, so the new-save slot
		// is named "11_Save".
		testArray = new Array();
		testArray.Add("Empty");
		testArray.Add("Test01");
		testArray.Add("Jo");
		testArray.Add("Jo");
		testArray.Add("Jo");
		testArray.Add("Jo");
		testArray.Add("Jo");
		testArray.Add("Jo");
		testArray.Add("Jo");
		testArray.Add("Jo");
		testArray.Add("Jo");
	}
	
	public virtual void Update (
			) 
	{
		if (Input.touchCount > 0 && isScrollable)
		{
			Touch touch = Input.touches[0];
			if (touch.phase == TouchPhase.Began)
			{
				scrollStartPosition = touch.position;
			}
			if (touch.phase == TouchPhase.Moved)
			{
				// Drag distance is divided by four: a finger moving from y 300 to 280 scrolls by
				// 5, raising the container 2 units. The start point is then reset so each frame
				// adds only its own movement.
				Scroll((scrollStartPosition.y - touch.position.y) / 4);
				scrollStartPosition = touch.position;
			}
		}
		if (Input.GetKey(KeyCode.DownArrow))
		{
			Scroll(-1);
		}
		if (Input.GetKey(KeyCode.UpArrow))
		{
			Scroll(1);
		}
	}
	
	public virtual void Show (
			) 
	{
		scrollIndex = 0;
		float cameraY = MGS.Cam2D.transform.position.y;
		Vector3 panelPosition = gameObject.transform.position;
		panelPosition.y = cameraY;
		gameObject.transform.position = panelPosition;
		print(MGS.Cam2D.transform.position.z);
		float cameraZ = MGS.Cam2D.transform.position.z + 200;
		panelPosition = gameObject.transform.position;
		panelPosition.z = cameraZ;
		gameObject.transform.position = panelPosition;
		float cameraX = MGS.Cam2D.transform.position.x;
		panelPosition = gameObject.transform.position;
		panelPosition.x = cameraX;
		gameObject.transform.position = panelPosition;
		scrollStartPosition = new Vector3(0, 0, 0);
		scrollIndex = 0;
		Scroll(0);
		GetSaveGames();
		// isScrollable is cleared only in Hide, so it stays set across Show calls until then.
		if (Data.aSaveGames.length > 5)
		{
			isScrollable = true;
		}
	}
	
	public virtual void Hide (
			) 
	{
		float hiddenX = MGS.Cam2D.transform.position.x + 12000;
		Vector3 panelPosition = gameObject.transform.position;
		panelPosition.x = hiddenX;
		gameObject.transform.position = panelPosition;
		int hiddenZ = 300;
		panelPosition = gameObject.transform.position;
		panelPosition.z = hiddenZ;
		gameObject.transform.position = panelPosition;
		isScrollable = false;
		ClearSlots();
	}
	
	public virtual void GetSaveGames (
			) 
	{
		GameObject slot = null;
		Array fields = null;
		int slotNumber = 1;
		print("SlotAnzahl: " + Data.aSaveGames.length);
		Vector3 localPosition;
		// Entries are walked from last to first, so the last one takes the top row under the
		// new-save slot. Each entry is split on pipes: field 3 plus the index forms the label,
		// field 1 the location and field 2 the picture.
		for (int i = Data.aSaveGames.length - 1; i > -1; i--)
		{
			fields = (Array)(Data.aSaveGames[i] as string).Split(new char[]{"|"[0]});
			// Row y is 0.77 - 0.4 × slotNumber. With two saves, index 1 sits at 0.37 and index 0
			// at -0.03, while the new-save slot is at 0.77.
			slot = (GameObject)UnityEngine.Object.Instantiate(saveSlotPrefab, new Vector3(0.54f, 0.77f - 0.4f * slotNumber, -7), new Quaternion(0, 0, 0, 0));
			SaveSlotFunctions saveSlotFunctions = (SaveSlotFunctions)slot.GetComponent(typeof(SaveSlotFunctions));
			string text = fields[3] + i.ToString();
			object obj = fields[1];
			string location;
			if (!(obj is string))
			{
				location = (string)Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(string));
			}
			else
			{
				location = (string)obj;
			}
			object obj2 = fields[2];
			string picture;
			if (!(obj2 is string))
			{
				picture = (string)Boo.Lang.Runtime.RuntimeServices.Coerce(obj2, typeof(string));
			}
			else
			{
				picture = (string)obj2;
			}
			saveSlotFunctions.Init(i, text, location, picture, true);
			slot.transform.parent = slotScrollPanel.transform;
			localPosition = slot.transform.localPosition;
			// After parenting, local z is set back to -7 so the slot keeps its depth inside the
			// container.
			localPosition.z = -7;
			slot.transform.localPosition = localPosition;
			slotNumber++;
		}
		slot = (GameObject)UnityEngine.Object.Instantiate(newSaveGameSlotPrefab, new Vector3(0.54f, 0.77f, -7), new Quaternion(0, 0, 0, 0));
		slot.name = testArray.length + "_Save";
		slot.transform.parent = slotScrollPanel.transform;
		localPosition = slot.transform.localPosition;
		localPosition.z = -7;
		slot.transform.localPosition = localPosition;
	}

	public virtual void ClearSlots (
			) 
	{
		// Destroy takes effect at the end of the frame, so childCount and the indices stay fixed
		// while the loop runs. The empty object parented here is destroyed in the same pass.
		GameObject gameObject = new GameObject();
		gameObject.transform.parent = slotScrollPanel.transform;
		for (int i = 0; i < slotScrollPanel.transform.childCount; i++)
		{
			UnityEngine.Object.Destroy(slotScrollPanel.transform.GetChild(i).gameObject);
		}
	}

	public virtual void Scroll (
			float direction) 
	{
		print("Scroll: " + direction);
		scrollIndex = scrollIndex + direction;
		// Clamps the index to the range 0 to the number of saves. With seven saves, a long drag
		// stops at 7, which puts the panel at y 2.8.
		if (!(scrollIndex >= 0))
		{
			scrollIndex = 0;
		}
		if (!(scrollIndex <= Data.aSaveGames.length))
		{
			scrollIndex = Data.aSaveGames.length;
		}
		float panelY = 0.4f * scrollIndex;
		Vector3 panelPosition = slotScrollPanel.transform.position;
		panelPosition.y = panelY;
		slotScrollPanel.transform.position = panelPosition;
	}

	public virtual void NewSaveGame (
			) 
	{
	}
}
