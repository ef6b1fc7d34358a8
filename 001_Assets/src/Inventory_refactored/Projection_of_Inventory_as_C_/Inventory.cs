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

	public string[] KombiWithPlayerObj;

	public int[] KombiWithPlayerObjI;

	public Array aInventory;

	public Array aInventoryBackUp;

	public Array aInv;

	public Array aInvOwner;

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

	public Dictionary<string, Texture2D> aIconsTable;

	public Array aIconAdd;

	public float timer1;

	public int scrollIndex;

	public int scrollWidth;

	public bool rightScrollButtonVisible;

	public int freeSpaceLeft;

	public float freeSpaceLeftPercent;

	public float freeSpaceLeftPercentWide;

	public MainGameScript MGS;

	public bool ready;

	public int foundKombiObj;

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

	public float invIconOffset = 100;

	public float invIconOffsetWide = 130;

	public AudioClip scrollSound;

	public AudioClip scrollPageSound;

	public AudioClip addSound;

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
		KombiWithPlayerObjI = new int[KombiWithPlayerObj.Length];
		if (Data.usedAspectRatioMode == AspectRatioMode.InterfaceOnSide)
		{
			invIconOffset = invIconOffsetWide;
		}
		int i = 0;
		int iA = 0;
		bool isGerman = false;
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
						Data.aObj[iA, 3] = "false";
						if (KombiWithPlayerObj.Length != foundKombiObj)
						{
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
		xFactor = Screen.width / 1920f;
		yFactor = Screen.height / 1080f;
		initInv();
		Data.menu = true;
		MGS.HideInterface();
		ready = true;
	}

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

	public virtual void addInvIcon(int index, string source)
	{
		if (!aIconsTable.ContainsKey(index.ToString()))
		{
			aIconsTable[index.ToString()] = Resources.Load("Inventory/" + source) as Texture2D;
		}
	}

	public virtual void HideLoupes()
	{
		loupeTimer = -1;
		int iter = 0;
		while (iter < loupes.Length)
		{
			var loupe = loupes[iter];
			float lloupe = 1.5f;
			Vector3 lvar = loupe.transform.localPosition;
			lvar.x = lloupe;
			loupe.transform.localPosition = lvar;
			var lvar1 = loupe.GetComponent(typeof(GUI_Texture_Animation)) as GUI_Texture_Animation;
			lvar1.playing = false;
			iter = iter + 1;
		}
	}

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
			scrollWidth = (int)Mathf.Round((invWidth - 200 * Data.scaleFactor) / (invIconOffset * Data.scaleFactor));
		}
		else
		{
			scrollWidth = (int)Mathf.Round((invWidth - 400 * Data.scaleFactor) / (invIconOffset * Data.scaleFactor));
		}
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
		float lVar = Input.mousePosition.x / Screen.width;
		Vector3 lVar0 = iconOnMouse.transform.position;
		lVar0.x = lVar;
		iconOnMouse.transform.position = lVar0;
		float lVar2 = Input.mousePosition.y / Screen.height;
		Vector3 lVar3 = iconOnMouse.transform.position;
		lVar3.y = lVar2;
		iconOnMouse.transform.position = lVar3;
		int lVar5 = 4;
		Vector3 lVar6 = iconOnMouse.transform.position;
		lVar6.z = lVar5;
		iconOnMouse.transform.position = lVar6;
		if (Data.curIconOnMouse == -1)
		{
			iconOnMouse.GetComponent<GUITexture>().texture = iconEmpty;
		}
		else if (aIconsTable.ContainsKey(Data.curIconOnMouse.ToString()))
		{
			iconOnMouse.GetComponent<GUITexture>().texture = aIconsTable[Data.curIconOnMouse.ToString()];
		}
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
			string[] alist0 = (aIconAdd.Shift() as string).Split("#"[0]);
			string lvar3 = alist0[1];
			bool lvar4 = false;
			if (lvar3 == "diary")
			{
				iconAddIcon.GetComponent<GUITexture>().texture = diaryFeedbackIcon;
				lvar4 = true;
			}
			else if (lvar3 == "help")
			{
				iconAddIcon.GetComponent<GUITexture>().texture = helpFeedbackIcon;
				lvar4 = true;
			}
			else if (aIconsTable.ContainsKey(lvar3))
			{
				iconAddIcon.GetComponent<GUITexture>().texture = aIconsTable[lvar3];
				lvar4 = true;
			}
			if (lvar4)
			{
				iconAddBG.SetActive(true);
				iconAddIcon.SetActive(true);
				MGS.interpreter.PlaySound(addSound, 0.5f);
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

	public virtual void checkForScrollButtons()
	{
		if (scrollIndex > 0)
		{
			btnScrollLeft.SetActive(true);
			var lVar23 = btnScrollLeft.GetComponent(typeof(GUI_ScrollButton_Functions)) as GUI_ScrollButton_Functions;
			lVar23.Init();
			btnScrollLeftTwo.SetActive(true);
			var lVar24 = btnScrollLeftTwo.GetComponent(typeof(GUI_ScrollButton_Functions)) as GUI_ScrollButton_Functions;
			lVar24.Init();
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

	public virtual void ClearInv()
	{
		int i = 0;
		while (i < gameObject.transform.childCount)
		{
			if (gameObject.transform.GetChild(i).gameObject.name.Substring(0, 1) == "!")
			{
				UnityEngine.Object.Destroy(gameObject.transform.GetChild(i).gameObject);
			}
			i = i + 1;
		}
		var lVar45 = btnScrollLeft.GetComponent(typeof(GUI_ScrollButton_Functions)) as GUI_ScrollButton_Functions;
		lVar45.Init();
		var lVar46 = btnScrollLeftTwo.GetComponent(typeof(GUI_ScrollButton_Functions)) as GUI_ScrollButton_Functions;
		lVar46.Init();
		btnScrollLeftTwo.SetActive(false);
		btnScrollLeft.SetActive(false);
		var lVar47 = btnScrollRightTwo.GetComponent(typeof(GUI_ScrollButton_Functions)) as GUI_ScrollButton_Functions;
		lVar47.Init();
		var lVar48 = btnScrollRight.GetComponent(typeof(GUI_ScrollButton_Functions)) as GUI_ScrollButton_Functions;
		lVar48.Init();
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

	public virtual void ClearInvReal()
	{
		aInv = new Array();
		aInvOwner = new Array();
		aIconsTable = new Dictionary<string, Texture2D>();
	}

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
		float lFloat15 = 0;
		int dif = 0;
		if (state)
		{
			int lVar0 = 0;
			Vector3 lVar1 = gameObject.transform.position;
			lVar1.y = lVar0;
			gameObject.transform.position = lVar1;
			aInventory = new Array();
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
				go = UnityEngine.Object.Instantiate(preSlotInv, new Vector3(0, 0, 1.1f), Quaternion.identity) as GameObject;
				float lFloat0 = freeSpaceLeft + lFloat15;
				Rect lVar3 = go.GetComponent<GUITexture>().pixelInset;
				lVar3.x = lFloat0;
				go.GetComponent<GUITexture>().pixelInset = lVar3;
				float lVar6 = 0;
				Rect lVar7 = go.GetComponent<GUITexture>().pixelInset;
				lVar7.y = lVar6;
				go.GetComponent<GUITexture>().pixelInset = lVar7;
				go.transform.parent = gameObject.transform;
				float lVar9 = 0;
				Vector3 lVar10 = go.transform.localPosition;
				lVar10.x = lVar9;
				go.transform.localPosition = lVar10;
				go.name = "!slot";
				GameObject icon = UnityEngine.Object.Instantiate(preIconInv, new Vector3(0, 0, 1.2f), Quaternion.identity) as GameObject;
				float lFloat1 = (preSlotInv.GetComponent<GUITexture>().pixelInset.width - preIconInv.GetComponent<GUITexture>().pixelInset.width) / 2;
				Rect lVar12 = icon.GetComponent<GUITexture>().pixelInset;
				lVar12.y = lFloat1;
				icon.GetComponent<GUITexture>().pixelInset = lVar12;
				float lFloat2 = freeSpaceLeft + lFloat15 + go.GetComponent<GUITexture>().pixelInset.width / 2 - icon.GetComponent<GUITexture>().pixelInset.width / 2;
				Rect lVar15 = icon.GetComponent<GUITexture>().pixelInset;
				lVar15.x = lFloat2;
				icon.GetComponent<GUITexture>().pixelInset = lVar15;
				icon.transform.parent = gameObject.transform;
				int lVar18 = 0;
				Vector3 lVar19 = icon.transform.localPosition;
				lVar19.x = lVar18;
				icon.transform.localPosition = lVar19;
				if (!aIconsTable.ContainsKey(aPlayerOwnedInvObj[i].ToString()))
				{
					aIconsTable[aPlayerOwnedInvObj[i].ToString()] = Resources.Load("Inventory/" + Data.aObj[RuntimeServices.UnboxInt32(aPlayerOwnedInvObj[i]), 2]) as Texture2D;
				}
				icon.GetComponent<GUITexture>().texture = aIconsTable[aPlayerOwnedInvObj[i].ToString()];
				icon.name = "!" + aPlayerOwnedInvObj[i];
				aInventory.Push(icon);
				lFloat15 = lFloat15 + invIconOffset * Data.scaleFactor;
			}
			if (rightScrollButtonVisible)
			{
				var lVar21 = btnScrollRight.GetComponent(typeof(GUI_ScrollButton_Functions)) as GUI_ScrollButton_Functions;
				lVar21.Init();
				var lVar22 = btnScrollRightTwo.GetComponent(typeof(GUI_ScrollButton_Functions)) as GUI_ScrollButton_Functions;
				lVar22.Init();
				float lFloat3 = freeSpaceLeft + lFloat15 - 5;
				Rect lVar25 = btnScrollRight.GetComponent<GUITexture>().pixelInset;
				lVar25.x = lFloat3;
				btnScrollRight.GetComponent<GUITexture>().pixelInset = lVar25;
				float lFloat4 = freeSpaceLeft + lFloat15 + btnScrollRight.GetComponent<GUITexture>().pixelInset.width / 2;
				Rect lVar28 = btnScrollRightTwo.GetComponent<GUITexture>().pixelInset;
				lVar28.x = lFloat4;
				btnScrollRightTwo.GetComponent<GUITexture>().pixelInset = lVar28;
				btnScrollRightTwo.SetActive(true);
				btnScrollRight.SetActive(true);
			}
			else
			{
				var lVar31 = btnScrollRight.GetComponent(typeof(GUI_ScrollButton_Functions)) as GUI_ScrollButton_Functions;
				lVar31.Init();
				var lVar32 = btnScrollRightTwo.GetComponent(typeof(GUI_ScrollButton_Functions)) as GUI_ScrollButton_Functions;
				lVar32.Init();
				btnScrollRight.SetActive(false);
				btnScrollRightTwo.SetActive(false);
			}
			showInventory();
			if (MGS.invVisible || MGS.InvAlwaysVisible)
			{
				int lVar34 = 0;
				Vector3 lVar35 = gameObject.transform.position;
				lVar35.y = lVar34;
				gameObject.transform.position = lVar35;
			}
			else
			{
				int lVar37 = -1;
				Vector3 lVar38 = gameObject.transform.position;
				lVar38.y = lVar37;
				gameObject.transform.position = lVar38;
			}
		}
		else
		{
			int lVar43 = -1;
			Vector3 lVar44 = gameObject.transform.position;
			lVar44.y = lVar43;
			gameObject.transform.position = lVar44;
		}
	}

	public virtual void DeleteInv()
	{
		aInv = new Array();
		aInvOwner = new Array();
	}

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
						if ((Data.camMove == 2 && (Data.aSceneObj[i] as GameObject).layer == 11) || (Data.camMove != 2 && (Data.aSceneObj[i] as GameObject).layer == 10 || (Data.viewActive && (Data.aSceneObj[i] as GameObject).layer == 9)))
						{
							pos = MGS.Cam2D.WorldToViewportPoint((Data.aSceneObj[i] as GameObject).GetComponent<Renderer>().bounds.center);
							if (Data.aObj[RuntimeServices.UnboxInt32(Data.aSceneIndex[i]), 3] == "true" || Data.aObj[RuntimeServices.UnboxInt32(Data.aSceneIndex[i]), 3] == "hide")
							{
								float lFloat0 = 0;
								float lFloat1 = 0;
								if (UnityBuiltins.parseInt(Data.aObj[RuntimeServices.UnboxInt32(Data.aSceneIndex[i]), 0]) != 1)
								{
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
											lFloat0 = normalized.y;
											lFloat1 = normalized.x;
										}
										else if (manualPositionHelper != null)
										{
											normalized = MGS.Cam2D.WorldToViewportPoint(manualPositionHelper.GetComponent<Renderer>().bounds.center);
											lFloat0 = normalized.y;
											lFloat1 = normalized.x;
										}
										lFloat0 = lFloat0 * MGS.Cam2D.GetComponent<Camera>().rect.height + MGS.Cam2D.GetComponent<Camera>().rect.y;
									}
									else
									{
										float lFloat2 = 0.5f + MGS.Cam2D.GetComponent<Camera>().rect.y;
										float lFloat3 = 1 - MGS.Cam2D.GetComponent<Camera>().rect.height;
										lFloat0 = pos.y + (lFloat2 - pos.y) * lFloat3;
										lFloat1 = pos.x;
									}
								}
								go = loupes[loupeCounter];
								go.transform.position = new Vector3(lFloat1, lFloat0, 3);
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
						else if ((Data.aSceneObj[i] as GameObject).layer == 15 && (Data.aSceneObj[i] as GameObject) != MGS.Player)
						{
							if (Data.aObj[RuntimeServices.UnboxInt32(Data.aSceneIndex[i]), 3] == "true" || Data.aObj[RuntimeServices.UnboxInt32(Data.aSceneIndex[i]), 3] == "hide")
							{
								if ((Data.aSceneObj[i] as GameObject).GetComponent(typeof(SetCharacterAnimations)))
								{
									pos = cam3d.WorldToViewportPoint(new Vector3((Data.aSceneObj[i] as GameObject).transform.position.x, (Data.aSceneObj[i] as GameObject).transform.position.y + ((Data.aSceneObj[i] as GameObject).GetComponent(typeof(SetCharacterAnimations)) as SetCharacterAnimations).loupeYOffset, (Data.aSceneObj[i] as GameObject).transform.position.z));
								}
								else
								{
									pos = cam3d.WorldToViewportPoint((Data.aSceneObj[i] as GameObject).transform.position);
								}
								float lFloat4 = 0;
								float lFloat5 = 0;
								if ((Data.aSceneObj[i] as GameObject).transform.Find("Helper"))
								{
									objectWithHelper = Data.aSceneObj[i] as GameObject;
									manualPositionHelper = objectWithHelper.transform.Find("Helper");
									if (manualPositionHelper != null && manualPositionHelper.GetComponent<Renderer>() == null)
									{
										manualPositionHelper.gameObject.AddComponent(typeof(MeshRenderer));
										print("Helper für Objekt " + Data.aSceneObj[i] + " benötigt Renderer Component!");
										normalized = cam3d.WorldToViewportPoint(manualPositionHelper.GetComponent<Renderer>().bounds.center);
										lFloat4 = normalized.y;
										lFloat5 = normalized.x;
									}
									else if (manualPositionHelper != null)
									{
										normalized = cam3d.WorldToViewportPoint(manualPositionHelper.GetComponent<Renderer>().bounds.center);
										lFloat4 = normalized.y;
										lFloat5 = normalized.x;
									}
								}
								else
								{
									float lFloat6 = 0.5f + cam3d.GetComponent<Camera>().rect.y;
									float lFloat7 = 1 - cam3d.GetComponent<Camera>().rect.height;
									lFloat4 = pos.y + (lFloat6 - pos.y) * lFloat7;
									lFloat5 = pos.x;
								}
								go = loupes[loupeCounter];
								go.transform.position = new Vector3(lFloat5, lFloat4, 3);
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
						float lFloat8 = 0;
						float lFloat9 = 0;
						if ((Data.aSceneObj[i] as GameObject).transform.Find("Helper") && (Data.aSceneObj[i] as GameObject) != MGS.Player)
						{
							GameObject objectWithHelper = Data.aSceneObj[i] as GameObject;
							Transform manualPositionHelper = objectWithHelper.transform.Find("Helper");
							if (manualPositionHelper != null && manualPositionHelper.GetComponent<Renderer>() == null)
							{
								print("Helper für Objekt " + Data.aSceneObj[i] + " benˆtigt Renderer Component!");
								manualPositionHelper.gameObject.AddComponent(typeof(MeshRenderer));
								Vector3 normalized = MGS.Cam2D.WorldToViewportPoint(manualPositionHelper.GetComponent<Renderer>().bounds.center);
								lFloat8 = normalized.y;
								lFloat9 = normalized.x;
							}
							else if (manualPositionHelper != null)
							{
								Vector3 normalized = MGS.Cam2D.WorldToViewportPoint(manualPositionHelper.GetComponent<Renderer>().bounds.center);
								lFloat8 = normalized.y;
								lFloat9 = normalized.x;
							}
							lFloat8 = lFloat8 * MGS.Cam2D.GetComponent<Camera>().rect.height + MGS.Cam2D.GetComponent<Camera>().rect.y;
						}
						else
						{
							float lFloat10 = 0.5f + MGS.Cam2D.GetComponent<Camera>().rect.y;
							float lFloat11 = 1 - MGS.Cam2D.GetComponent<Camera>().rect.height;
							lFloat8 = pos.y + (lFloat10 - pos.y) * lFloat11;
							lFloat9 = pos.x;
						}
						go = loupes[loupeCounter];
						go.transform.position = new Vector3(lFloat9, lFloat8, 3);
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

	public virtual void initInv()
	{
		float lFloat0 = iconOnMouse.GetComponent<GUITexture>().pixelInset.x * Data.scaleFactor;
		Rect lVar0 = iconOnMouse.GetComponent<GUITexture>().pixelInset;
		lVar0.x = lFloat0;
		iconOnMouse.GetComponent<GUITexture>().pixelInset = lVar0;
		float lFloat1 = iconOnMouse.GetComponent<GUITexture>().pixelInset.y * Data.scaleFactor;
		Rect lVar4 = iconOnMouse.GetComponent<GUITexture>().pixelInset;
		lVar4.y = lFloat1;
		iconOnMouse.GetComponent<GUITexture>().pixelInset = lVar4;
		float lFloat2 = iconOnMouse.GetComponent<GUITexture>().pixelInset.height * Data.scaleFactor;
		Rect lVar8 = iconOnMouse.GetComponent<GUITexture>().pixelInset;
		lVar8.height = lFloat2;
		iconOnMouse.GetComponent<GUITexture>().pixelInset = lVar8;
		float lFloat3 = iconOnMouse.GetComponent<GUITexture>().pixelInset.width * Data.scaleFactor;
		Rect lVar12 = iconOnMouse.GetComponent<GUITexture>().pixelInset;
		lVar12.width = lFloat3;
		iconOnMouse.GetComponent<GUITexture>().pixelInset = lVar12;
		initXPosition = (Screen.width - Screen.height * 1.33333337306976f) * 0.5f / Screen.width;
		int lVar16 = 0;
		Vector3 lVar17 = invPanel.transform.position;
		lVar17.x = lVar16;
		invPanel.transform.position = lVar17;
		int lVar19 = 0;
		Vector3 lVar20 = invPanel.transform.position;
		lVar20.y = lVar19;
		invPanel.transform.position = lVar20;
		int lVar22 = 1;
		Vector3 lVar23 = invPanel.transform.position;
		lVar23.z = lVar22;
		invPanel.transform.position = lVar23;
		invWidth = Data.widthPercentUsedInSafeFrame * Screen.width;
		float lFloat4 = Screen.height * 0.12f;
		Rect lVar25 = preSlotInv.GetComponent<GUITexture>().pixelInset;
		lVar25.width = lFloat4;
		preSlotInv.GetComponent<GUITexture>().pixelInset = lVar25;
		float lFloat5 = lFloat4;
		Rect lVar28 = preSlotInv.GetComponent<GUITexture>().pixelInset;
		lVar28.height = lFloat5;
		preSlotInv.GetComponent<GUITexture>().pixelInset = lVar28;
		float lFloat6 = Screen.height * 0.1f;
		Rect lVar31 = preIconInv.GetComponent<GUITexture>().pixelInset;
		lVar31.width = lFloat6;
		preIconInv.GetComponent<GUITexture>().pixelInset = lVar31;
		float lFloat7 = lFloat6;
		Rect lVar34 = preIconInv.GetComponent<GUITexture>().pixelInset;
		lVar34.height = lFloat7;
		preIconInv.GetComponent<GUITexture>().pixelInset = lVar34;
		float lFloat8 = invWidth;
		Rect lVar37 = (GameObject.Find("DlgPanel")).GetComponent<GUITexture>().pixelInset;
		lVar37.width = lFloat8;
		(GameObject.Find("DlgPanel")).GetComponent<GUITexture>().pixelInset = lVar37;
		float lFloat9 = Screen.height * 0.125f;
		Rect lVar40 = (GameObject.Find("DlgPanel")).GetComponent<GUITexture>().pixelInset;
		lVar40.height = lFloat9;
		(GameObject.Find("DlgPanel")).GetComponent<GUITexture>().pixelInset = lVar40;
		MGS.InventoryActionHeight = (int)(Screen.height * 0.125f);
		if (MGS.showInvButton)
		{
			float lFloat10 = 0;
			Vector3 lVar43 = ShowInvButton.transform.position;
			lVar43.y = lFloat10;
			ShowInvButton.transform.position = lVar43;
		}
		float lFloat11 = initXPosition;
		Vector3 lVar47 = gameObject.transform.position;
		lVar47.x = lFloat11;
		gameObject.transform.position = lVar47;
	}

	public virtual void showInventory()
	{
		print("ShowInventory");
		float lFloat0 = 0;
		Vector3 lVar0 = gameObject.transform.position;
		lVar0.y = lFloat0;
		gameObject.transform.position = lVar0;
		if ((GameObject.Find("Main").GetComponent(typeof(MainGameScript)) as MainGameScript).showInvButton)
		{
			float lFloat1 = -10;
			Vector3 lVar2 = ShowInvButton.transform.position;
			lVar2.y = lFloat1;
			ShowInvButton.transform.position = lVar2;
			float lFloat2 = 0;
			Vector3 lVar5 = HideInvButton.transform.position;
			lVar5.y = lFloat2;
			HideInvButton.transform.position = lVar5;
		}
		if (Data.touchLayout == TouchLayouts.CenterSideButtons)
		{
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

	public virtual void hideInventory()
	{
		int i;
		int lFloat99 = -1;
		Vector3 lVar0 = gameObject.transform.position;
		lVar0.y = lFloat99;
		gameObject.transform.position = lVar0;
		sidePanel.SetActive(false);
		sidePanelCenter.SetActive(false);
		iconAddBG.SetActive(false);
		iconAddIcon.SetActive(false);
		print("HideInventory");
		if ((GameObject.Find("Main").GetComponent(typeof(MainGameScript)) as MainGameScript).showInvButton)
		{
			float lFloat10 = 0;
			Vector3 lVar2 = ShowInvButton.transform.position;
			lVar2.y = lFloat10;
			ShowInvButton.transform.position = lVar2;
			float lFloat11 = -10;
			Vector3 lVar5 = HideInvButton.transform.position;
			lVar5.y = lFloat11;
			HideInvButton.transform.position = lVar5;
		}
		btnDiary.SetActive(false);
		btnMenu.SetActive(false);
		btnLoupe.SetActive(false);
		for (i = 0; (i < btnPlayers.Length); i = i + 1)
		{
			btnPlayers[i].SetActive(false);
		}
	}

	public virtual string Save()
	{
		string invString = string.Empty;
		string ownerString = string.Empty;
		for (int i = 0; i < aInv.length; i = i + 1)
		{
			invString = invString + aInv[i] + ",";
			ownerString = ownerString + aInvOwner[i] + ",";
		}
		if (!(invString.Trim() != string.Empty))
		{
			return "|";
		}
		return invString.Substring(0, invString.Length - 1) + "|" + ownerString.Substring(0, ownerString.Length - 1);
	}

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

	public virtual void Scroll(int scrollValue)
	{
		scrollIndex = scrollIndex + scrollValue;
		SetInv();
		PlayScrollSound();
		checkForScrollButtons();
	}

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
