/*
 * Keeps a list of held object indices with a parallel list of owner (player) indices, and draws
 * the current player's share as a scrolling row of slot and icon GUITextures parented under this
 * object. Start scans the shared Data.aObj table, marks type-3 rows as not held and records the
 * rows whose names appear in KombiWithPlayerObj, then sizes the UI through initInv. AddObj, SubObj
 * and the Switch methods edit the two lists in step, and SetInv rebuilds the visible row from them
 * and scrollIndex. Each frame Update moves the cursor icon, feeds queued "+#key" entries one at a
 * time into a two-second feedback icon, and runs the loupe countdown that places hint markers
 * through SetLoupe. Save and Load turn the two lists into an "inv|owner" comma string and back.
 */
using System;
using System.Collections.Generic;
using UnityScript.Lang;
using UnityEngine;
using Boo.Lang.Runtime;
using Array = UnityScript.Lang.Array;

[Serializable]
public class Inventory : MonoBehaviour
{

	public GameObject preInvObj;

	public GameObject preLoupe;

	public GameObject preDoor;

	public GameObject preIconInv;

	public GameObject preSlotInv;

	public GameObject iconAddBG;

	public GameObject iconAddIcon;

	public GameObject iconOnMouse;

	public GameObject ShowInvButton;

	public GameObject HideInvButton;

	public Texture iconEmpty;

	public Texture diaryFeedbackIcon;

	public Texture helpFeedbackIcon;

	/// <summary>
	/// Names matched against column 1 of Data.aObj type-3 rows in Start.
	/// </summary>
	public string[] KombiWithPlayerObj;

	/// <summary>
	/// Row indices of the matches, in the same order as KombiWithPlayerObj; entries for names that
	/// were never found keep the default 0.
	/// </summary>
	public int[] KombiWithPlayerObjI;

	/// <summary>
	/// Icon GameObjects of the row currently on screen, rebuilt on each SetInv.
	/// </summary>
	public Array aInventory;

	public Array aInventoryBackUp;

	/// <summary>
	/// Object row indices held by any player; aInvOwner holds the owner of each entry at the same
	/// position, so every add or remove must touch both lists.
	/// </summary>
	public Array aInv;

	public Array aInvOwner;

	/// <summary>
	/// Update repositions each GameObject here from the scene object whose index sits at the same
	/// position in aSnoopIndex.
	/// </summary>
	public Array aSnoop;

	public Array aSnoopIndex;

	[NonSerialized]
	public static float loupeTimer = -1;

	public Vector3 worldPoint;

	public Transform camTransform;

	public Camera cam3d;

	public bool visible;

	public GameObject invPanel;

	public GameObject btnLoupe;

	public GameObject btnMenu;

	public GameObject btnDiary;

	public GameObject[] btnPlayers;

	public GameObject[] btnPlayersSide;

	public bool[] btnPlayersVisible;

	public GameObject btnScrollLeft;

	public GameObject btnScrollLeftTwo;

	public GameObject btnScrollRight;

	public GameObject btnScrollRightTwo;

	public float xFactor;

	public float yFactor;

	public Array aIcons;

	/// <summary>
	/// Icon texture cache keyed by object row index as a string, loaded from Resources "Inventory/"
	/// plus column 2 of Data.aObj.
	/// </summary>
	public Dictionary<string, Texture2D> aIconsTable;

	/// <summary>
	/// FIFO of "+#key" strings waiting to be shown as the add-feedback icon; the key is an object
	/// index, "diary" or "help".
	/// </summary>
	public Array aIconAdd;

	/// <summary>
	/// Feedback-icon timer: above 0 the icon is showing, -1 means idle and the next queued entry
	/// may be taken.
	/// </summary>
	public float timer1;

	/// <summary>
	/// Position, among the current player's items only, of the first item drawn in the row.
	/// </summary>
	public int scrollIndex;

	/// <summary>
	/// Number of slots that fit in the row, recomputed every frame in Update.
	/// </summary>
	public int scrollWidth;

	public bool rightScrollButtonVisible;

	/// <summary>
	/// Left margin in pixels before the first slot; a value of -1 makes Update recompute it from
	/// the screen width.
	/// </summary>
	public int freeSpaceLeft;

	public float freeSpaceLeftPercent;

	public float freeSpaceLeftPercentWide;

	public MainGameScript MGS;

	public bool ready;

	/// <summary>
	/// Count of KombiWithPlayerObj names matched so far; once it equals the array length Start
	/// stops searching.
	/// </summary>
	public int foundKombiObj;

	/// <summary>
	/// Pooled loupe markers; SetLoupe indexes them with loupeCounter unchecked, so the array must
	/// hold at least as many markers as qualifying scene objects.
	/// </summary>
	public GameObject[] loupes;

	public int loupeCounter;

	public Texture2D doorTex;

	public Texture2D loupeTexture;

	private GameObject go;

	public float initXPosition;

	public float invWidth;

	public float invWidthWide;

	public GameObject objectWithHelper;

	public Transform manualPositionHelper;

	public Vector3 normalized;

	public GameObject sidePanel;

	public GameObject sidePanelCenter;

	/// <summary>
	/// Horizontal distance between slots in unscaled pixels, multiplied by Data.scaleFactor
	/// wherever it is used.
	/// </summary>
	public float invIconOffset = 100;

	public float invIconOffsetWide = 130;

	public AudioClip scrollSound;

	public AudioClip scrollPageSound;

	public AudioClip addSound;

	/// <summary>
	/// When false, SetInv builds nothing and only moves the row off screen.
	/// </summary>
	public bool state = true;

	public Inventory()
	{
		aInv = new Array();
		aInvOwner = new Array();
		aSnoop = new Array();
		aSnoopIndex = new Array();
		aIcons = new Array();
		aIconsTable = new Dictionary<string, Texture2D>();
		aIconAdd = new Array();
		timer1 = -1;
		scrollWidth = 5;
		freeSpaceLeft = 150;
		freeSpaceLeftPercent = 0.07f;
		freeSpaceLeftPercentWide = 0.078f;
	}

	public virtual void Start()
	{
		MGS = (MainGameScript)(GameObject.Find("Main").GetComponent(typeof(MainGameScript)));
		// Sized to match KombiWithPlayerObj so each name has a slot for its row index.
		KombiWithPlayerObjI = new int[KombiWithPlayerObj.Length];
		if (Data.usedAspectRatioMode == AspectRatioMode.InterfaceOnSide)
		{
			invIconOffset = invIconOffsetWide;
		}
		int i = 0;
		int iA = 0;
		bool isGerman = false;
		// Two-phase scan: rows are skipped until a type-0 row with "de" in column 1 sets isGerman,
		// then rows are processed until a type-0 row with any code other than the listed ones sets
		// iA to -1. The table must contain both such rows, or iA runs past its end.
		while (iA > -1)
		{
			if (isGerman)
			{
				if (Data.aObj[iA, 0].Trim() != string.Empty)
				{
					if (UnityBuiltins.parseInt(Data.aObj[iA, 0]) == 0)
					{
						if (Data.aObj[iA, 1] == "ru" || Data.aObj[iA, 1] == "kb" || Data.aObj[iA, 1] == "ir" || Data.aObj[iA, 1] == "cn" || Data.aObj[iA, 1] == "an")
						{
							iA = iA + 1;
						}
						else
						{
							iA = -1;
						}
					}
					else if (UnityBuiltins.parseInt(Data.aObj[iA, 0]) == 3)
					{
						// Every type-3 row starts out as not held; AddObj and Load later mark held
						// ones "true".
						Data.aObj[iA, 3] = "false";
						if (KombiWithPlayerObj.Length != foundKombiObj)
						{
							// One row can fill several slots if the same name is listed more than
							// once.
							for (int j = 0; j < KombiWithPlayerObj.Length; j++)
							{
								if (KombiWithPlayerObj[j] == Data.aObj[iA, 1])
								{
									foundKombiObj = foundKombiObj + 1;
									KombiWithPlayerObjI[j] = iA;
								}
							}
						}
						i = i + 1;
						iA = iA + 1;
					}
					else
					{
						iA = iA + 1;
					}
				}
				else
				{
					iA = iA + 1;
				}
			}
			else
			{
				print(iA);
				if (Data.aObj[iA, 0] != null && Data.aObj[iA, 0].Trim() != string.Empty && UnityBuiltins.parseInt(Data.aObj[iA, 0]) == 0 && Data.aObj[iA, 1] == "de")
				{
					isGerman = true;
				}
				iA = iA + 1;
			}
		}
		// Scale factors against a 1920x1080 reference; a 1280x720 screen gives 0.667 for both.
		xFactor = Screen.width / 1920f;
		yFactor = Screen.height / 1080f;
		initInv();
		Data.menu = true;
		MGS.HideInterface();
		// Set only after the table scan, UI sizing and interface hide have finished.
		ready = true;
	}

	/// <summary>
	/// Linear search of the recorded row indices. Since unmatched names leave 0 in
	/// KombiWithPlayerObjI, an obj of 0 returns true whenever any name went unmatched.
	/// </summary>
	public virtual bool isInKombiWithPlayerList(int obj)
	{
		for (int i = 0; i < KombiWithPlayerObjI.Length; i++)
		{
			if (KombiWithPlayerObjI[i] == obj)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Loads the texture only when the key is not cached yet, so an existing entry is never
	/// replaced.
	/// </summary>
	public virtual void addInvIcon(int index, string source)
	{
		if (!aIconsTable.ContainsKey(index.ToString()))
		{
			aIconsTable[index.ToString()] = Resources.Load("Inventory/" + source) as Texture2D;
		}
	}

	/// <summary>
	/// Ends the loupe display: resets the timer, parks every marker at viewport x 1.5, which is
	/// past the right edge, and stops its animation.
	/// </summary>
	public virtual void HideLoupes()
	{
		loupeTimer = -1;
		int iter = 0;
		while (iter < loupes.Length)
		{
			var loupe = loupes[iter];
			Vector3 loupePosition = loupe.transform.localPosition;
			loupePosition.x = 1.5f;
			loupe.transform.localPosition = loupePosition;
			var loupeAnimation = loupe.GetComponent(typeof(GUI_Texture_Animation)) as GUI_Texture_Animation;
			loupeAnimation.playing = false;
			iter = iter + 1;
		}
	}

	/// <summary>
	/// The camera is kept for the 3D branch of SetLoupe, which clears it again after one pass;
	/// markers then stay up for 3 seconds of Update countdown.
	/// </summary>
	public virtual void ShowLoupes(Camera pCam3d)
	{
		cam3d = pCam3d;
		SetLoupe();
		loupeTimer = 3;
	}

	public virtual void Update()
	{
		if (freeSpaceLeft == -1)
		{
			if (Data.usedAspectRatioMode == AspectRatioMode.Full4_3)
			{
				freeSpaceLeft = (int)(Screen.width * freeSpaceLeftPercent);
			}
			else
			{
				freeSpaceLeft = (int)(Screen.width * freeSpaceLeftPercentWide);
			}
		}
		if (Data.usedAspectRatioMode == AspectRatioMode.InterfaceOnSide)
		{
			// Slots that fit after reserving space for the buttons: invWidth 1700, scaleFactor 1
			// and offset 100 give (1700-400)/100 = 13; in side mode with offset 130,
			// (1700-200)/130 ≈ 11.5 rounds to 12.
			scrollWidth = (int)Mathf.Round((invWidth - 200 * Data.scaleFactor) / (invIconOffset * Data.scaleFactor));
		}
		else
		{
			scrollWidth = (int)Mathf.Round((invWidth - 400 * Data.scaleFactor) / (invIconOffset * Data.scaleFactor));
		}
		// While the timer is above -1, markers are re-placed every frame in scrollable scenes,
		// because the view can move under them, until the timer drops below 0.
		if (!(loupeTimer <= -1))
		{
			if (MGS.sceneIsScrollable)
			{
				SetLoupe();
			}
			loupeTimer = loupeTimer - Time.deltaTime;
			if (!(loupeTimer >= 0))
			{
				HideLoupes();
			}
		}
		int i;
		// cam3d is non-null only between ShowLoupes and the end of a 3D SetLoupe pass.
		if (cam3d != null)
		{
			i = 0;
			while (i < aSnoop.length)
			{
				if ((aSnoop[i] as GameObject) != null)
				{
					visible = false;
					worldPoint = cam3d.WorldToViewportPoint((Data.aSceneObj[RuntimeServices.UnboxInt32(aSnoopIndex[i])] as GameObject).transform.position);
					worldPoint.z = 3;
					(aSnoop[i] as GameObject).gameObject.transform.position = worldPoint;
				}
				i = i + 1;
			}
		}
		// The cursor icon follows the mouse in viewport fractions; z 4 draws it in front of slots
		// (z 1.1) and icons (z 1.2).
		Vector3 iconPosition = iconOnMouse.transform.position;
		iconPosition.x = Input.mousePosition.x / Screen.width;
		iconOnMouse.transform.position = iconPosition;
		iconPosition = iconOnMouse.transform.position;
		iconPosition.y = Input.mousePosition.y / Screen.height;
		iconOnMouse.transform.position = iconPosition;
		iconPosition = iconOnMouse.transform.position;
		iconPosition.z = 4;
		iconOnMouse.transform.position = iconPosition;
		// A key missing from the cache leaves the previous texture in place.
		if (Data.curIconOnMouse == -1)
		{
			iconOnMouse.GetComponent<GUITexture>().texture = iconEmpty;
		}
		else if (aIconsTable.ContainsKey(Data.curIconOnMouse.ToString()))
		{
			iconOnMouse.GetComponent<GUITexture>().texture = aIconsTable[Data.curIconOnMouse.ToString()];
		}
		// Three states: counting down, just expired (fire TimerAction1 once and go idle), or idle
		// (try the next queued entry). An expired icon stays up if more entries are queued, and
		// SetOrderIcon swaps it on the next frame.
		if (!(timer1 <= 0))
		{
			timer1 = timer1 - Time.deltaTime;
		}
		else if (!(timer1 <= -1))
		{
			timer1 = -1;
			TimerAction1();
		}
		else
		{
			SetOrderIcon();
		}
	}

	/// <summary>
	/// Hides the feedback icon only when nothing else is waiting in the queue.
	/// </summary>
	public virtual void TimerAction1()
	{
		if (aIconAdd.length == 0)
		{
			iconAddBG.SetActive(false);
			iconAddIcon.SetActive(false);
		}
	}

	public virtual void SetOrderIcon()
	{
		if (aIconAdd.length > 0)
		{
			// The part after "#" is the key; keys with no texture and no special meaning are
			// dropped, leaving timer1 at -1 so the next entry is tried on the next frame.
			string[] entry = (aIconAdd.Shift() as string).Split("#"[0]);
			string iconKey = entry[1];
			bool iconFound = false;
			if (iconKey == "diary")
			{
				iconAddIcon.GetComponent<GUITexture>().texture = diaryFeedbackIcon;
				iconFound = true;
			}
			else if (iconKey == "help")
			{
				iconAddIcon.GetComponent<GUITexture>().texture = helpFeedbackIcon;
				iconFound = true;
			}
			else if (aIconsTable.ContainsKey(iconKey))
			{
				iconAddIcon.GetComponent<GUITexture>().texture = aIconsTable[iconKey];
				iconFound = true;
			}
			if (iconFound)
			{
				iconAddBG.SetActive(true);
				iconAddIcon.SetActive(true);
				MGS.interpreter.PlaySound(addSound, 0.5f);
				// Shows the icon for 2 seconds before Update calls TimerAction1.
				timer1 = 2;
			}
		}
	}

	public virtual void showDiaryEntry()
	{
		aIconAdd.Push("+#" + "diary");
	}

	public virtual void showHelpEntry()
	{
		aIconAdd.Push("+#" + "help");
	}

	/// <summary>
	/// Overloads fill in the current player as owner and show as true.
	/// </summary>
	public virtual void AddObj(int index)
	{
		AddObj(index, MGS.currentPlayerIndex, true);
	}

	public virtual void AddObj(int index, bool show)
	{
		AddObj(index, MGS.currentPlayerIndex, show);
	}

	public virtual void AddObj(int index, int owner)
	{
		AddObj(index, owner, true);
	}

	/// <summary>
	/// Reloads the icon texture whether or not it is cached, appends to both parallel lists and
	/// marks the row held.
	/// </summary>
	public virtual void AddObj(int index, int owner, bool show)
	{
		print("Key : " + index);
		if (aIconsTable.ContainsKey(index.ToString()))
		{
			aIconsTable[index.ToString()] = Resources.Load("Inventory/" + Data.aObj[index, 2]) as Texture2D;
		}
		else
		{
			aIconsTable[index.ToString()] = Resources.Load("Inventory/" + Data.aObj[index, 2]) as Texture2D;
		}
		aInv.Push(index);
		aInvOwner.Push(owner);
		Data.aObj[index, 3] = "true";
		if (show)
		{
			aIconAdd.Push("+#" + index);
		}
		// Counts only the current player's items, whatever owner was passed, and scrolls to the
		// end: 8 owned with scrollWidth 5 gives scrollIndex 3, showing items 3 to 7.
		int a = getCurrentInvLength();
		if (a > scrollWidth)
		{
			print("Anzahl: " + a + " / ScrollIndex: " + scrollIndex);
			scrollIndex = a - scrollWidth;
		}
		else
		{
			scrollIndex = 0;
		}
	}

	/// <summary>
	/// Reassigns only the first entry holding obj; SwitchOneNotKnown reassigns every match.
	/// </summary>
	public virtual void SwitchObj(int obj, int newOwner)
	{
		int l = aInv.length;
		int lookAt = -1;
		for (int i = 0; (i < l); i = i + 1)
		{
			if (RuntimeServices.EqualityOperator(obj, aInv[i]))
			{
				lookAt = i;
				break;
			}
		}
		if (lookAt > -1)
		{
			aInvOwner[lookAt] = newOwner;
		}
	}

	/// <summary>
	/// Same as AddObj for a given player, but it loads no texture and always queues the feedback
	/// icon.
	/// </summary>
	public virtual void TestAddObj(int player, int index)
	{
		aInv.Push(index);
		aInvOwner.Push(player);
		Data.aObj[index, 3] = "true";
		aIconAdd.Push("+#" + index);
		int a = getCurrentInvLength();
		if (a > scrollWidth)
		{
			print("Anzahl: " + a + " / ScrollIndex: " + scrollIndex);
			scrollIndex = a - scrollWidth;
		}
		else
		{
			scrollIndex = 0;
		}
	}

	/// <summary>
	/// The texture entry is removed even when the index is not held. Only the first matching entry
	/// leaves both lists, and only then is the row marked not held.
	/// </summary>
	public virtual void SubObj(int index)
	{
		aIconsTable.Remove(index.ToString());
		int l = aInv.length;
		int lookAt = -1;
		for (int i = 0; (i < l); i = i + 1)
		{
			if (RuntimeServices.EqualityOperator(index, aInv[i]))
			{
				lookAt = i;
				break;
			}
		}
		if (lookAt > -1)
		{
			aInv.RemoveAt(lookAt);
			aInvOwner.RemoveAt(lookAt);
			Data.aObj[index, 3] = "false";
		}
	}

	/// <summary>
	/// The left buttons follow scrollIndex directly, while the right buttons are only flagged here
	/// and placed later by SetInv. Example: 8 owned, scrollIndex 2, width 5 gives 6 &gt; 5, so the
	/// right flag is set.
	/// </summary>
	public virtual void checkForScrollButtons()
	{
		if (scrollIndex > 0)
		{
			btnScrollLeft.SetActive(true);
			(btnScrollLeft.GetComponent(typeof(GUI_ScrollButton_Functions)) as GUI_ScrollButton_Functions).Init();
			btnScrollLeftTwo.SetActive(true);
			(btnScrollLeftTwo.GetComponent(typeof(GUI_ScrollButton_Functions)) as GUI_ScrollButton_Functions).Init();
		}
		else
		{
			btnScrollLeftTwo.SetActive(false);
			btnScrollLeft.SetActive(false);
		}
		if (getCurrentInvLength() - scrollIndex > scrollWidth)
		{
			rightScrollButtonVisible = true;
		}
		else
		{
			rightScrollButtonVisible = false;
		}
	}

	/// <summary>
	/// Removes the drawn row and hides every button, but leaves the item lists untouched.
	/// </summary>
	public virtual void ClearInv()
	{
		int i = 0;
		// Row objects are named with a leading "!" ("!slot" or "!" plus the index). Object.Destroy
		// takes effect at the end of the frame, so childCount and indices stay stable during the
		// loop.
		while (i < gameObject.transform.childCount)
		{
			if (gameObject.transform.GetChild(i).gameObject.name.Substring(0, 1) == "!")
			{
				UnityEngine.Object.Destroy(gameObject.transform.GetChild(i).gameObject);
			}
			i = i + 1;
		}
		(btnScrollLeft.GetComponent(typeof(GUI_ScrollButton_Functions)) as GUI_ScrollButton_Functions).Init();
		(btnScrollLeftTwo.GetComponent(typeof(GUI_ScrollButton_Functions)) as GUI_ScrollButton_Functions).Init();
		btnScrollLeftTwo.SetActive(false);
		btnScrollLeft.SetActive(false);
		(btnScrollRightTwo.GetComponent(typeof(GUI_ScrollButton_Functions)) as GUI_ScrollButton_Functions).Init();
		(btnScrollRight.GetComponent(typeof(GUI_ScrollButton_Functions)) as GUI_ScrollButton_Functions).Init();
		btnScrollRight.SetActive(false);
		btnScrollRightTwo.SetActive(false);
		btnLoupe.SetActive(false);
		btnMenu.SetActive(false);
		btnDiary.SetActive(false);
		foreach (GameObject btnPlayer in btnPlayers)
		{
			btnPlayer.SetActive(false);
		}
	}

	/// <summary>
	/// Drops every item for every owner together with the texture cache.
	/// </summary>
	public virtual void ClearInvReal()
	{
		aInv = new Array();
		aInvOwner = new Array();
		aIconsTable = new Dictionary<string, Texture2D>();
	}

	/// <summary>
	/// The index advances only when nothing was removed, because RemoveAt shifts the next entry
	/// into position i. Data.aObj held flags are left as they are.
	/// </summary>
	public virtual void ClearInvReal(int owner)
	{
		int i = 0;
		while (i < aInvOwner.length)
		{
			if (RuntimeServices.EqualityOperator(aInvOwner[i], owner))
			{
				aInv.RemoveAt(i);
				aInvOwner.RemoveAt(i);
			}
			else
			{
				i = i + 1;
			}
		}
	}

	/// <summary>
	/// Rebuilds the row: deletes old "!" children, clamps scrollIndex, collects the current
	/// player's items in list order, and instantiates one slot and one icon for each visible item.
	/// </summary>
	public virtual void SetInv()
	{
		print("SetInv()");
		int i;
		for (i = 0; i < gameObject.transform.childCount; i = i + 1)
		{
			if (gameObject.transform.GetChild(i).gameObject.name.Substring(0, 1) == "!")
			{
				UnityEngine.Object.Destroy(gameObject.transform.GetChild(i).gameObject);
			}
		}
		int howManyOwnedObjects = getCurrentInvLength();
		checkForScrollButtons();
		float slotOffset = 0;
		int dif = 0;
		if (state)
		{
			Vector3 position = gameObject.transform.position;
			position.y = 0;
			gameObject.transform.position = position;
			aInventory = new Array();
			// Clamps scrollIndex into 0..owned-scrollWidth; with 8 owned, width 5 and scrollIndex
			// 6 it becomes 3.
			if (scrollIndex < 0)
			{
				scrollIndex = 0;
			}
			if (howManyOwnedObjects > scrollWidth)
			{
				if (scrollIndex > howManyOwnedObjects - scrollWidth)
				{
					scrollIndex = howManyOwnedObjects - scrollWidth;
				}
			}
			if (howManyOwnedObjects <= scrollWidth)
			{
				scrollIndex = 0;
			}
			// After the clamp this yields min(owned, scrollWidth): 3 owned with width 5 gives 3
			// slots.
			if (howManyOwnedObjects - scrollIndex < scrollWidth)
			{
				dif = howManyOwnedObjects;
			}
			else
			{
				dif = scrollWidth;
			}
			Array aPlayerOwnedInvObj = new Array();
			for (int k = 0; k < aInv.length; k = k + 1)
			{
				if (RuntimeServices.EqualityOperator(aInvOwner[k], MGS.currentPlayerIndex))
				{
					aPlayerOwnedInvObj.Add(aInv[k]);
				}
			}
			SetSwitchButton();
			print("Vorhanden: " + aIconsTable.Count);
			for (i = scrollIndex; i < dif + scrollIndex; i = i + 1)
			{
				// The slot's x comes from pixelInset and its local x is reset to 0 after
				// parenting, so only the inset decides where it sits.
				go = UnityEngine.Object.Instantiate(preSlotInv, new Vector3(0, 0, 1.1f), Quaternion.identity) as GameObject;
				Rect inset = go.GetComponent<GUITexture>().pixelInset;
				inset.x = freeSpaceLeft + slotOffset;
				go.GetComponent<GUITexture>().pixelInset = inset;
				inset = go.GetComponent<GUITexture>().pixelInset;
				inset.y = 0;
				go.GetComponent<GUITexture>().pixelInset = inset;
				go.transform.parent = gameObject.transform;
				Vector3 localPosition = go.transform.localPosition;
				localPosition.x = 0;
				go.transform.localPosition = localPosition;
				go.name = "!slot";
				GameObject icon = UnityEngine.Object.Instantiate(preIconInv, new Vector3(0, 0, 1.2f), Quaternion.identity) as GameObject;
				inset = icon.GetComponent<GUITexture>().pixelInset;
				// Centers the icon in the slot: with a 1080-pixel screen the slot is 129.6 and the
				// icon 108, so both offsets are 10.8 pixels.
				inset.y = (preSlotInv.GetComponent<GUITexture>().pixelInset.width - preIconInv.GetComponent<GUITexture>().pixelInset.width) / 2;
				icon.GetComponent<GUITexture>().pixelInset = inset;
				inset = icon.GetComponent<GUITexture>().pixelInset;
				inset.x = freeSpaceLeft + slotOffset + go.GetComponent<GUITexture>().pixelInset.width / 2 - icon.GetComponent<GUITexture>().pixelInset.width / 2;
				icon.GetComponent<GUITexture>().pixelInset = inset;
				icon.transform.parent = gameObject.transform;
				localPosition = icon.transform.localPosition;
				localPosition.x = 0;
				icon.transform.localPosition = localPosition;
				// Items added by TestAddObj or after a cache reset get their texture loaded lazily
				// here.
				if (!aIconsTable.ContainsKey(aPlayerOwnedInvObj[i].ToString()))
				{
					aIconsTable[aPlayerOwnedInvObj[i].ToString()] = Resources.Load("Inventory/" + Data.aObj[RuntimeServices.UnboxInt32(aPlayerOwnedInvObj[i]), 2]) as Texture2D;
				}
				icon.GetComponent<GUITexture>().texture = aIconsTable[aPlayerOwnedInvObj[i].ToString()];
				// The "!" prefix marks it for removal by the next SetInv or ClearInv.
				icon.name = "!" + aPlayerOwnedInvObj[i];
				aInventory.Push(icon);
				slotOffset = slotOffset + invIconOffset * Data.scaleFactor;
			}
			if (rightScrollButtonVisible)
			{
				(btnScrollRight.GetComponent(typeof(GUI_ScrollButton_Functions)) as GUI_ScrollButton_Functions).Init();
				(btnScrollRightTwo.GetComponent(typeof(GUI_ScrollButton_Functions)) as GUI_ScrollButton_Functions).Init();
				Rect inset = btnScrollRight.GetComponent<GUITexture>().pixelInset;
				// Right buttons sit just after the last slot, since slotOffset has advanced past
				// every drawn item.
				inset.x = freeSpaceLeft + slotOffset - 5;
				btnScrollRight.GetComponent<GUITexture>().pixelInset = inset;
				inset = btnScrollRightTwo.GetComponent<GUITexture>().pixelInset;
				inset.x = freeSpaceLeft + slotOffset + btnScrollRight.GetComponent<GUITexture>().pixelInset.width / 2;
				btnScrollRightTwo.GetComponent<GUITexture>().pixelInset = inset;
				btnScrollRightTwo.SetActive(true);
				btnScrollRight.SetActive(true);
			}
			else
			{
				(btnScrollRight.GetComponent(typeof(GUI_ScrollButton_Functions)) as GUI_ScrollButton_Functions).Init();
				(btnScrollRightTwo.GetComponent(typeof(GUI_ScrollButton_Functions)) as GUI_ScrollButton_Functions).Init();
				btnScrollRight.SetActive(false);
				btnScrollRightTwo.SetActive(false);
			}
			showInventory();
			// showInventory always raises the row, so this drops it back to y -1, below the
			// screen, unless the inventory is meant to be visible.
			if (MGS.invVisible || MGS.InvAlwaysVisible)
			{
				position = gameObject.transform.position;
				position.y = 0;
				gameObject.transform.position = position;
			}
			else
			{
				position = gameObject.transform.position;
				position.y = -1;
				gameObject.transform.position = position;
			}
		}
		else
		{
			Vector3 position = gameObject.transform.position;
			position.y = -1;
			gameObject.transform.position = position;
		}
	}

	/// <summary>
	/// Empties both lists but keeps the texture cache.
	/// </summary>
	public virtual void DeleteInv()
	{
		aInv = new Array();
		aInvOwner = new Array();
	}

	/// <summary>
	/// Counts the entries owned by the current player; Boo's equality operator compares the boxed
	/// values.
	/// </summary>
	public virtual int getCurrentInvLength()
	{
		int lengthOfOwned = 0;
		foreach (object own in aInvOwner)
		{
			if (RuntimeServices.EqualityOperator(own, MGS.currentPlayerIndex))
			{
				lengthOfOwned = lengthOfOwned + 1;
			}
		}
		return lengthOfOwned;
	}

	/// <summary>
	/// Places one marker for each scene object whose held flag is "true" or "hide" and whose type
	/// is not 1. Non-scrollable scenes use the 3D branch, scrollable ones the 2D branch;
	/// loupeCounter restarts at 0 on each call.
	/// </summary>
	public virtual void SetLoupe()
	{
		loupeCounter = 0;
		int i = default(int);
		Vector3 pos = default(Vector3);
		if (!MGS.sceneIsScrollable)
		{
			print("3dLoupes");
			aSnoop = new Array();
			aSnoopIndex = new Array();
			i = 0;
			while (i < Data.aSceneObj.length)
			{
				visible = true;
				if (Data.aObj[RuntimeServices.UnboxInt32(Data.aSceneIndex[i]), 3] == "true" || Data.aObj[RuntimeServices.UnboxInt32(Data.aSceneIndex[i]), 3] == "hide")
				{
					if (UnityBuiltins.parseInt(Data.aObj[RuntimeServices.UnboxInt32(Data.aSceneIndex[i]), 0]) != 1)
					{
						// Cam2D objects qualify by layer: 11 when camMove is 2, otherwise 10, or 9
						// while a view is active. Layer 15 objects other than the player are
						// handled below with cam3d.
						if ((Data.camMove == 2 && (Data.aSceneObj[i] as GameObject).layer == 11) || (Data.camMove != 2 && (Data.aSceneObj[i] as GameObject).layer == 10 || (Data.viewActive && (Data.aSceneObj[i] as GameObject).layer == 9)))
						{
							pos = MGS.Cam2D.WorldToViewportPoint((Data.aSceneObj[i] as GameObject).GetComponent<Renderer>().bounds.center);
							if (Data.aObj[RuntimeServices.UnboxInt32(Data.aSceneIndex[i]), 3] == "true" || Data.aObj[RuntimeServices.UnboxInt32(Data.aSceneIndex[i]), 3] == "hide")
							{
								float loupeY = 0;
								float loupeX = 0;
								if (UnityBuiltins.parseInt(Data.aObj[RuntimeServices.UnboxInt32(Data.aSceneIndex[i]), 0]) != 1)
								{
									// A "Helper" child overrides the marker position by projecting
									// the center of its renderer bounds. A MeshRenderer is added
									// when it has none, so that bounds can be read.
									if ((Data.aSceneObj[i] as GameObject).transform.Find("Helper"))
									{
										print("Helper found for: " + Data.aSceneObj[i]);
										objectWithHelper = Data.aSceneObj[i] as GameObject;
										manualPositionHelper = objectWithHelper.transform.Find("Helper");
										if (manualPositionHelper != null && manualPositionHelper.gameObject.GetComponent<Renderer>() == null)
										{
											manualPositionHelper.gameObject.AddComponent(typeof(MeshRenderer));
											print("Helper für Objekt " + Data.aSceneObj[i] + " benötigt Renderer Component!");
											normalized = MGS.Cam2D.WorldToViewportPoint(manualPositionHelper.GetComponent<Renderer>().bounds.center);
											loupeY = normalized.y;
											loupeX = normalized.x;
										}
										else if (manualPositionHelper != null)
										{
											normalized = MGS.Cam2D.WorldToViewportPoint(manualPositionHelper.GetComponent<Renderer>().bounds.center);
											loupeY = normalized.y;
											loupeX = normalized.x;
										}
										// Maps the helper's viewport y into the camera rect: rect
										// y 0.1, height 0.8 and normalized y 0.5 give 0.5.
										loupeY = loupeY * MGS.Cam2D.GetComponent<Camera>().rect.height + MGS.Cam2D.GetComponent<Camera>().rect.y;
									}
									else
									{
										// Pulls y toward the rect middle by the share of screen
										// outside the rect: rect y 0.1, height 0.8 gives middleY
										// 0.6 and outsideHeight 0.2, so pos.y 0.9 becomes 0.9 -
										// 0.3*0.2 = 0.84.
										float middleY = 0.5f + MGS.Cam2D.GetComponent<Camera>().rect.y;
										float outsideHeight = 1 - MGS.Cam2D.GetComponent<Camera>().rect.height;
										loupeY = pos.y + (middleY - pos.y) * outsideHeight;
										loupeX = pos.x;
									}
								}
								go = loupes[loupeCounter];
								go.transform.position = new Vector3(loupeX, loupeY, 3);
								loupeCounter = loupeCounter + 1;
								// Type-4 objects use animation state 2, all others state 1.
								if (UnityBuiltins.parseInt(Data.aObj[RuntimeServices.UnboxInt32(Data.aSceneIndex[i]), 0]) == 4)
								{
									(go.GetComponent(typeof(GUI_Texture_Animation)) as GUI_Texture_Animation).statePointer = 2;
								}
								else
								{
									(go.GetComponent(typeof(GUI_Texture_Animation)) as GUI_Texture_Animation).statePointer = 1;
								}
								(go.GetComponent(typeof(GUI_Texture_Animation)) as GUI_Texture_Animation).playing = true;
							}
						}
						else if ((Data.aSceneObj[i] as GameObject).layer == 15 && (Data.aSceneObj[i] as GameObject) != MGS.Player)
						{
							if (Data.aObj[RuntimeServices.UnboxInt32(Data.aSceneIndex[i]), 3] == "true" || Data.aObj[RuntimeServices.UnboxInt32(Data.aSceneIndex[i]), 3] == "hide")
							{
								if ((Data.aSceneObj[i] as GameObject).GetComponent(typeof(SetCharacterAnimations)))
								{
									// Characters are marked at their position raised by their own
									// loupeYOffset.
									pos = cam3d.WorldToViewportPoint(new Vector3((Data.aSceneObj[i] as GameObject).transform.position.x, (Data.aSceneObj[i] as GameObject).transform.position.y + ((Data.aSceneObj[i] as GameObject).GetComponent(typeof(SetCharacterAnimations)) as SetCharacterAnimations).loupeYOffset, (Data.aSceneObj[i] as GameObject).transform.position.z));
								}
								else
								{
									pos = cam3d.WorldToViewportPoint((Data.aSceneObj[i] as GameObject).transform.position);
								}
								float loupeY = 0;
								float loupeX = 0;
								// Unlike the Cam2D helper path, the helper position here is used
								// without remapping into the camera rect.
								if ((Data.aSceneObj[i] as GameObject).transform.Find("Helper"))
								{
									objectWithHelper = Data.aSceneObj[i] as GameObject;
									manualPositionHelper = objectWithHelper.transform.Find("Helper");
									if (manualPositionHelper != null && manualPositionHelper.GetComponent<Renderer>() == null)
									{
										manualPositionHelper.gameObject.AddComponent(typeof(MeshRenderer));
										print("Helper für Objekt " + Data.aSceneObj[i] + " benötigt Renderer Component!");
										normalized = cam3d.WorldToViewportPoint(manualPositionHelper.GetComponent<Renderer>().bounds.center);
										loupeY = normalized.y;
										loupeX = normalized.x;
									}
									else if (manualPositionHelper != null)
									{
										normalized = cam3d.WorldToViewportPoint(manualPositionHelper.GetComponent<Renderer>().bounds.center);
										loupeY = normalized.y;
										loupeX = normalized.x;
									}
								}
								else
								{
									float middleY = 0.5f + cam3d.GetComponent<Camera>().rect.y;
									float outsideHeight = 1 - cam3d.GetComponent<Camera>().rect.height;
									loupeY = pos.y + (middleY - pos.y) * outsideHeight;
									loupeX = pos.x;
								}
								go = loupes[loupeCounter];
								go.transform.position = new Vector3(loupeX, loupeY, 3);
								(go.GetComponent(typeof(GUI_Texture_Animation)) as GUI_Texture_Animation).statePointer = 1;
								(go.GetComponent(typeof(GUI_Texture_Animation)) as GUI_Texture_Animation).playing = true;
								loupeCounter = loupeCounter + 1;
								if (!visible)
								{
									go.GetComponent<Renderer>().enabled = false;
								}
							}
						}
					}
				}
				i = i + 1;
			}
			// Clears the camera, so Update's aSnoop loop stops and a later 3D pass needs a new
			// ShowLoupes call.
			cam3d = null;
		}
		else
		{
			print("2dLoupes");
			i = 0;
			while (i < Data.aSceneObj.length)
			{
				if (Data.aObj[RuntimeServices.UnboxInt32(Data.aSceneIndex[i]), 3] == "true" || Data.aObj[RuntimeServices.UnboxInt32(Data.aSceneIndex[i]), 3] == "hide")
				{
					if (UnityBuiltins.parseInt(Data.aObj[RuntimeServices.UnboxInt32(Data.aSceneIndex[i]), 0]) != 1)
					{
						pos = MGS.Cam2D.WorldToViewportPoint((Data.aSceneObj[i] as GameObject).GetComponent<Renderer>().bounds.center);
						float loupeY = 0;
						float loupeX = 0;
						// In the 2D branch the player object never uses a Helper child.
						if ((Data.aSceneObj[i] as GameObject).transform.Find("Helper") && (Data.aSceneObj[i] as GameObject) != MGS.Player)
						{
							GameObject objectWithHelper = Data.aSceneObj[i] as GameObject;
							Transform manualPositionHelper = objectWithHelper.transform.Find("Helper");
							if (manualPositionHelper != null && manualPositionHelper.GetComponent<Renderer>() == null)
							{
								print("Helper für Objekt " + Data.aSceneObj[i] + " benötigt Renderer Component!");
								manualPositionHelper.gameObject.AddComponent(typeof(MeshRenderer));
								Vector3 normalized = MGS.Cam2D.WorldToViewportPoint(manualPositionHelper.GetComponent<Renderer>().bounds.center);
								loupeY = normalized.y;
								loupeX = normalized.x;
							}
							else if (manualPositionHelper != null)
							{
								Vector3 normalized = MGS.Cam2D.WorldToViewportPoint(manualPositionHelper.GetComponent<Renderer>().bounds.center);
								loupeY = normalized.y;
								loupeX = normalized.x;
							}
							loupeY = loupeY * MGS.Cam2D.GetComponent<Camera>().rect.height + MGS.Cam2D.GetComponent<Camera>().rect.y;
						}
						else
						{
							float middleY = 0.5f + MGS.Cam2D.GetComponent<Camera>().rect.y;
							float outsideHeight = 1 - MGS.Cam2D.GetComponent<Camera>().rect.height;
							loupeY = pos.y + (middleY - pos.y) * outsideHeight;
							loupeX = pos.x;
						}
						go = loupes[loupeCounter];
						go.transform.position = new Vector3(loupeX, loupeY, 3);
						loupeCounter = loupeCounter + 1;
						if (UnityBuiltins.parseInt(Data.aObj[RuntimeServices.UnboxInt32(Data.aSceneIndex[i]), 0]) == 4)
						{
							(go.GetComponent(typeof(GUI_Texture_Animation)) as GUI_Texture_Animation).statePointer = 2;
						}
						else
						{
							(go.GetComponent(typeof(GUI_Texture_Animation)) as GUI_Texture_Animation).statePointer = 1;
						}
						(go.GetComponent(typeof(GUI_Texture_Animation)) as GUI_Texture_Animation).playing = true;
					}
				}
				i = i + 1;
			}
		}
	}

	/// <summary>
	/// Scales the cursor icon by Data.scaleFactor and sizes the prefabs relative to screen height,
	/// with slots at 12% and icons at 10%. Instances created later in SetInv inherit these sizes.
	/// </summary>
	public virtual void initInv()
	{
		Rect inset = iconOnMouse.GetComponent<GUITexture>().pixelInset;
		inset.x = iconOnMouse.GetComponent<GUITexture>().pixelInset.x * Data.scaleFactor;
		iconOnMouse.GetComponent<GUITexture>().pixelInset = inset;
		inset = iconOnMouse.GetComponent<GUITexture>().pixelInset;
		inset.y = iconOnMouse.GetComponent<GUITexture>().pixelInset.y * Data.scaleFactor;
		iconOnMouse.GetComponent<GUITexture>().pixelInset = inset;
		inset = iconOnMouse.GetComponent<GUITexture>().pixelInset;
		inset.height = iconOnMouse.GetComponent<GUITexture>().pixelInset.height * Data.scaleFactor;
		iconOnMouse.GetComponent<GUITexture>().pixelInset = inset;
		inset = iconOnMouse.GetComponent<GUITexture>().pixelInset;
		inset.width = iconOnMouse.GetComponent<GUITexture>().pixelInset.width * Data.scaleFactor;
		iconOnMouse.GetComponent<GUITexture>().pixelInset = inset;
		// Viewport fraction left of a centered 4:3 area: 1920x1080 gives (1920-1440)*0.5/1920 =
		// 0.125.
		initXPosition = (Screen.width - Screen.height * 1.33333337306976f) * 0.5f / Screen.width;
		Vector3 position = invPanel.transform.position;
		position.x = 0;
		invPanel.transform.position = position;
		position = invPanel.transform.position;
		position.y = 0;
		invPanel.transform.position = position;
		position = invPanel.transform.position;
		position.z = 1;
		invPanel.transform.position = position;
		invWidth = Data.widthPercentUsedInSafeFrame * Screen.width;
		float slotSize = Screen.height * 0.12f;
		inset = preSlotInv.GetComponent<GUITexture>().pixelInset;
		inset.width = slotSize;
		preSlotInv.GetComponent<GUITexture>().pixelInset = inset;
		inset = preSlotInv.GetComponent<GUITexture>().pixelInset;
		inset.height = slotSize;
		preSlotInv.GetComponent<GUITexture>().pixelInset = inset;
		float iconSize = Screen.height * 0.1f;
		inset = preIconInv.GetComponent<GUITexture>().pixelInset;
		inset.width = iconSize;
		preIconInv.GetComponent<GUITexture>().pixelInset = inset;
		inset = preIconInv.GetComponent<GUITexture>().pixelInset;
		inset.height = iconSize;
		preIconInv.GetComponent<GUITexture>().pixelInset = inset;
		inset = (GameObject.Find("DlgPanel")).GetComponent<GUITexture>().pixelInset;
		inset.width = invWidth;
		(GameObject.Find("DlgPanel")).GetComponent<GUITexture>().pixelInset = inset;
		inset = (GameObject.Find("DlgPanel")).GetComponent<GUITexture>().pixelInset;
		inset.height = Screen.height * 0.125f;
		(GameObject.Find("DlgPanel")).GetComponent<GUITexture>().pixelInset = inset;
		// Same 12.5% of screen height as the DlgPanel.
		MGS.InventoryActionHeight = (int)(Screen.height * 0.125f);
		if (MGS.showInvButton)
		{
			position = ShowInvButton.transform.position;
			position.y = 0;
			ShowInvButton.transform.position = position;
		}
		position = gameObject.transform.position;
		position.x = initXPosition;
		gameObject.transform.position = position;
	}

	/// <summary>
	/// Raises the row, swaps the show and hide buttons by moving them on or off screen, and chooses
	/// between side panels and bottom buttons from the touch layout.
	/// </summary>
	public virtual void showInventory()
	{
		print("ShowInventory");
		Vector3 position = gameObject.transform.position;
		position.y = 0;
		gameObject.transform.position = position;
		if ((GameObject.Find("Main").GetComponent(typeof(MainGameScript)) as MainGameScript).showInvButton)
		{
			position = ShowInvButton.transform.position;
			position.y = -10;
			ShowInvButton.transform.position = position;
			position = HideInvButton.transform.position;
			position.y = 0;
			HideInvButton.transform.position = position;
		}
		if (Data.touchLayout == TouchLayouts.CenterSideButtons)
		{
			// A side panel is shown only when a switch button is active, otherwise the centered
			// panel.
			if (Data.activeSwitchButton > -1)
			{
				sidePanel.SetActive(true);
				sidePanelCenter.SetActive(false);
			}
			else
			{
				sidePanelCenter.SetActive(true);
				sidePanel.SetActive(false);
			}
			btnLoupe.SetActive(false);
			btnMenu.SetActive(false);
			btnDiary.SetActive(false);
		}
		else
		{
			sidePanel.SetActive(false);
			sidePanelCenter.SetActive(false);
			btnLoupe.SetActive(true);
			btnMenu.SetActive(true);
			btnDiary.SetActive(true);
		}
		SetSwitchButton();
	}

	/// <summary>
	/// Moves the row off screen and hides the panels, the feedback icon, the bottom buttons and the
	/// player buttons; the item lists are kept.
	/// </summary>
	public virtual void hideInventory()
	{
		int i;
		Vector3 position = gameObject.transform.position;
		position.y = -1;
		gameObject.transform.position = position;
		sidePanel.SetActive(false);
		sidePanelCenter.SetActive(false);
		iconAddBG.SetActive(false);
		iconAddIcon.SetActive(false);
		print("HideInventory");
		if ((GameObject.Find("Main").GetComponent(typeof(MainGameScript)) as MainGameScript).showInvButton)
		{
			position = ShowInvButton.transform.position;
			position.y = 0;
			ShowInvButton.transform.position = position;
			position = HideInvButton.transform.position;
			position.y = -10;
			HideInvButton.transform.position = position;
		}
		btnDiary.SetActive(false);
		btnMenu.SetActive(false);
		btnLoupe.SetActive(false);
		for (i = 0; (i < btnPlayers.Length); i = i + 1)
		{
			btnPlayers[i].SetActive(false);
		}
	}

	/// <summary>
	/// Parallel comma lists joined by "|": aInv [5,12] with owners [0,1] gives "5,12|0,1". An empty
	/// inventory gives just "|".
	/// </summary>
	public virtual string Save()
	{
		string invString = string.Empty;
		string ownerString = string.Empty;
		for (int i = 0; i < aInv.length; i = i + 1)
		{
			invString = invString + aInv[i] + ",";
			ownerString = ownerString + aInvOwner[i] + ",";
		}
		// Stops here because trimming the last character of an empty string would fail.
		if (!(invString.Trim() != string.Empty))
		{
			return "|";
		}
		return invString.Substring(0, invString.Length - 1) + "|" + ownerString.Substring(0, ownerString.Length - 1);
	}

	/// <summary>
	/// Takes the two halves of a Save string. An empty inv clears both lists, and every loaded
	/// index gets its texture (re)loaded.
	/// </summary>
	public virtual void Load(string inv, string owner)
	{
		if (inv != string.Empty)
		{
			string[] result = inv.Split(","[0]);
			aInv = new Array();
			for (int i = 0; i < result.Length; i = i + 1)
			{
				aInv.Push(UnityBuiltins.parseInt(result[i]));
				if (aIconsTable.ContainsKey(result[i]))
				{
					aIconsTable[result[i]] = Resources.Load("Inventory/" + Data.aObj[UnityBuiltins.parseInt(result[i]), 2]) as Texture2D;
				}
				else
				{
					aIconsTable[result[i]] = Resources.Load("Inventory/" + Data.aObj[UnityBuiltins.parseInt(result[i]), 2]) as Texture2D;
				}
			}
			// The owner string must hold as many entries as inv to keep the lists aligned.
			result = owner.Split(","[0]);
			aInvOwner = new Array();
			for (int i = 0; i < result.Length; i = i + 1)
			{
				aInvOwner.Push(UnityBuiltins.parseInt(result[i]));
			}
		}
		else
		{
			aInv = new Array();
			aInvOwner = new Array();
		}
	}

	/// <summary>
	/// Moves every item of one owner to another.
	/// </summary>
	public virtual void SwitchAll(int srcIndex, int destIndex)
	{
		for (int i = 0; i < aInvOwner.length; i = i + 1)
		{
			if (RuntimeServices.EqualityOperator(aInvOwner[i], srcIndex))
			{
				aInvOwner[i] = destIndex;
			}
		}
	}

	/// <summary>
	/// index is a position in the lists, not an object index.
	/// </summary>
	public virtual void SwitchOneKnown(int index, int destIndex)
	{
		aInvOwner[index] = destIndex;
	}

	public virtual void SwitchOneNotKnown(int invIndex, int destIndex)
	{
		for (int i = 0; (i < aInvOwner.length); i = i + 1)
		{
			if (RuntimeServices.EqualityOperator(aInv[i], invIndex))
			{
				aInvOwner[i] = destIndex;
			}
		}
	}

	/// <summary>
	/// Only the button of Data.activeSwitchButton is shown, as its side or bottom variant depending
	/// on the touch layout. btnPlayersSide must be at least as long as btnPlayers.
	/// </summary>
	public virtual void SetSwitchButton()
	{
		int i = default(int);
		if (Data.activeSwitchButton > -1)
		{
			i = 0;
			while (i < btnPlayers.Length)
			{
				if (i == Data.activeSwitchButton)
				{
					if (Data.touchLayout == TouchLayouts.CenterSideButtons)
					{
						btnPlayers[i].SetActive(false);
						btnPlayersSide[i].SetActive(true);
					}
					else
					{
						btnPlayers[i].SetActive(true);
						btnPlayersSide[i].SetActive(false);
					}
				}
				else
				{
					btnPlayers[i].SetActive(false);
					btnPlayersSide[i].SetActive(false);
				}
				i = i + 1;
			}
		}
		else
		{
			i = 0;
			while (i < btnPlayers.Length)
			{
				btnPlayers[i].SetActive(false);
				btnPlayersSide[i].SetActive(false);
				i = i + 1;
			}
		}
	}

	/// <summary>
	/// SetInv clamps an out-of-range result, so stepping past either end has no effect beyond the
	/// clamp.
	/// </summary>
	public virtual void Scroll(int scrollValue)
	{
		scrollIndex = scrollIndex + scrollValue;
		SetInv();
		PlayScrollSound();
		checkForScrollButtons();
	}

	/// <summary>
	/// Pages by scrollWidth and clamps: 12 owned, width 5, scrollIndex 5 paging forward gives 10,
	/// then 10+5 &gt; 12 sets it to 7. With fewer items than the width the result goes negative,
	/// and SetInv resets it to 0.
	/// </summary>
	public virtual void ScrollPage(int scrollValue)
	{
		scrollIndex = scrollIndex + scrollValue * scrollWidth;
		if (scrollIndex < 0)
		{
			scrollIndex = 0;
		}
		else if (scrollIndex + scrollWidth > getCurrentInvLength())
		{
			scrollIndex = getCurrentInvLength() - scrollWidth;
		}
		SetInv();
		PlayScrollPageSound();
		checkForScrollButtons();
	}

	public virtual void PlayScrollSound()
	{
		MGS.interpreter.PlaySound(scrollSound, 0.5f);
	}

	public virtual void PlayScrollPageSound()
	{
		MGS.interpreter.PlaySound(scrollPageSound, 0.5f);
	}
}
