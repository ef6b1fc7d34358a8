/*
 * Persistent loader kept across level loads. At start it parses a screenplay table into Data.aObj
 * (one row per line, 16 columns) and Data.aDirectory. It locates the rows for the menu, "global",
 * "currentScene" and "timers", loads the "Game" level and calls GoToMainMenu. Scene changes are
 * requested through SetLoadTimer: Update counts the timer down and then runs loadStart. loadStart
 * loads the Unity scene, binds named GameObjects to table rows by renaming them to their row
 * index, and applies visibility. It then places the player and resets the interpreter. The state
 * it shares lives in the static Data class.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Text;
using System.IO;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class Loading : MonoBehaviour
{
	public float speed;
	public bool loadComplete;
	public GameObject go;
	public int startOrder;
	public TextAsset myTextFile;
	public GameObject preDoor;
	public GameObject preLoupe;
	public MainGameScript MGS;
	public Inventory inventory;
	public int globalSceneIndex;
	public int currentSceneIndex;
	public int objLength;
	public double check;
	public float timerToLoad;
	public string loadInfo;
	public float loadingWaitTime;
	
	/// <summary>
	/// A value of -1 in the index fields means the row was not found, and a timerToLoad of -1 means
	/// no load is pending. loadingWaitTime is the delay in seconds before a requested load begins.
	/// </summary>
	public Loading()
	{
		speed = 40F;
		globalSceneIndex = - 1;
		currentSceneIndex = - 1;
		timerToLoad = - 1;
		loadInfo = string.Empty;
		loadingWaitTime = 0.1F;
	}
	
	public virtual IEnumerator Start()
	{
		// Keeps this component alive through the LoadLevelAsync calls below and in loadStart,
		// which run after the current scene is replaced.
		DontDestroyOnLoad(this);
		Data.iCloudManager = ((myiCloudManager)this.gameObject.GetComponent(typeof(myiCloudManager)));
		yield return StartCoroutine("LoadData");
		Data.Load();
		bool gameFound = false;
		bool globalFound = false;
		bool menuFound = false;
		// The table has 16 columns, so Length / 16 is the row count; for example, 1600 cells give
		// 100 rows. Column 1 holds each row's name.
		int count = Data.aObj.Length / 16;
		for (int i = 0; i < count; i++)
		{
			if (Data.aObj[i, 1] == "MainMenu")
			{
				Data.menuScene = i;
				menuFound = true;
			}
			if (Data.aObj[i, 1] == "Game")
			{
				if (globalFound && menuFound)
				{
					break;
				}
				gameFound = true;
			}
			if (Data.aObj[i, 1] == "global")
			{
				this.globalSceneIndex = i;
				if (gameFound && menuFound)
				{
					break;
				}
				globalFound = true;
			}
		}
		// The "global" row is required: both the search below and SearchForGlobalObjects start
		// from it.
		if (this.globalSceneIndex == -1)
		{
			throw new System.Exception("Keine Szene namens 'Global' vorhanden!");
		}
		int found = 0;
		// Searches from the global row onward and stops as soon as two matches have been counted.
		for (int i = this.globalSceneIndex; i < count; i++)
		{
			if (Data.aObj[i, 1] == "currentScene")
			{
				this.currentSceneIndex = i;
				found++;
			}
			if (Data.aObj[i, 1] == "timers")
			{
				Data.timersArray = i;
				found++;
			}
			if (found == 2)
			{
				break;
			}
		}
		if (this.currentSceneIndex == -1)
		{
			throw new System.Exception("Keine Variable \"currentScene\" in global vorhanden!");
		}
		print("Loading Game complete");
		// loadComplete is shared with waitFor2Sec. Whichever of the two finishes second finds it
		// already true and calls startGame.
		if (this.loadComplete)
		{
			this.startGame();
		}
		yield return Application.LoadLevelAsync("Game");
		this.loadComplete = true;
		Data.MGS.GoToMainMenu();
	}
	
	/// <summary>
	/// Arms the delayed load. With the default 0.1 s and about 60 frames per second, Update starts
	/// loadStart after roughly six or seven frames.
	/// </summary>
	public virtual void SetLoadTimer( string _loadInfo )
	{
		this.loadInfo = _loadInfo;
		this.timerToLoad = this.loadingWaitTime;
	}
	
	public virtual void Update()
	{
		// Input stays blocked while the timer is positive. Once it drops below zero it stays
		// negative, so loadStart starts once per SetLoadTimer call.
		if (this.timerToLoad <= 0)
		{
		}
		else
		{
			Data.MGS.blockInput = true;
			this.timerToLoad -= Time.deltaTime;
			if (this.timerToLoad >= 0)
			{
			}
			else
			{
				StartCoroutine_Auto(this.loadStart(loadInfo));
			}
		}
		// Spins the loader as a busy indicator while it is visible; loadStart hides it at the end.
		if (this.renderer.enabled)
		{
			this.transform.Rotate( Vector3.down * Time.deltaTime * -100 );
		}
	}
	
	public virtual IEnumerator waitFor2Sec()
	{
		yield return StartCoroutine_Auto(this.MGS.WaitSomeTime(2));
		if (this.loadComplete)
		{
			this.startGame();
		}
		this.loadComplete = true;
	}
	
	public virtual void startGame()
	{
		GameObject introPlane = GameObject.Find("PlaneIntro");
		Destroy(introPlane);
		this.renderer.enabled = false;
	}
	
	/// <summary>
	/// para is comma-separated: the scene row index, an optional player position, and an optional
	/// walk target. For example, "12,3,5" loads row 12, places the player at "3" and then walks to
	/// "p5".
	/// </summary>
	public virtual IEnumerator loadStart( string para )
	{
		Data.MGS.blockInput = true;
		Data.MGS.interpreter.doubleClickAnimationBlock = false;
		LocalizationManager.ClearObjects();
		string[] parts = para.Split(","[0]);
		Data.currentSceneIndex = UnityBuiltins.parseInt(parts[0]);
		// This writes to the currentScene row found in Start (this.currentSceneIndex), not to the
		// target row. Column 3 of that row receives the new scene index unless the target row is
		// named "Game".
		if (Data.aObj[Data.currentSceneIndex, 1] != "Game")
		{
			Data.aObj[this.currentSceneIndex, 3] = parts[0];
		}
		Data.sync = false;
		if (Data.currentSceneIndex == Data.menuScene)
		{
			Data.menu = true;
		}
		// Column 2 of the scene row names the Unity scene to load; an empty name throws.
		string sceneName = Data.aObj[UnityBuiltins.parseInt(parts[0]), 2];
		if (sceneName == string.Empty)
		{
			throw new System.Exception("Der Szene wure keine Unity_Szene zugewiesen! Trage den namen im Online-Tool ein.");
		}
		Data.closeUpButton = null;
		yield return Application.LoadLevelAsync(sceneName);
		Resources.UnloadUnusedAssets();
		Interpreter interpreter = ((Interpreter)GameObject.Find("PanelInventory").GetComponent(typeof(Interpreter)));
		this.MGS = ((MainGameScript)GameObject.Find("Main").GetComponent(typeof(MainGameScript)));
		interpreter.videoSound.Stop();
		interpreter.videoTimer = -1;
		this.MGS.videoPlaying = false;
		this.startOrder = -1;
		this.objLength = Data.aObj.Length / 16;
		this.inventory = ((Inventory)GameObject.Find("PanelInventory").GetComponent(typeof(Inventory)));
		// The per-scene object and index lists are rebuilt from nothing on every load.
		Data.aSceneObj = new UnityScript.Lang.Array();
		Data.aSceneIndex = new UnityScript.Lang.Array();
		Data.aSceneObjWayPoints = new UnityScript.Lang.Array();
		SpeakerColors speakerColors = ((SpeakerColors)GameObject.Find("Main").GetComponent(typeof(SpeakerColors)));
		speakerColors.ResetTempTable();
		// Column 15 of the scene row gives the starting position in aDirectory, which lists row
		// indices. The walk stops at the first row, other than the scene's own, whose column 0
		// parses to 0.
		int firstEntry = UnityBuiltins.parseInt(Data.aObj[UnityBuiltins.parseInt(parts[0]), 15]);
		for (int entry = firstEntry; entry < this.objLength; entry++)
		{
			int index = UnityBuiltins.parseInt(Data.aDirectory[entry]);
			this.go = GameObject.Find(Data.aObj[index, 1]);
			if (index != UnityBuiltins.parseInt(parts[0]) && UnityBuiltins.parseInt(Data.aObj[index, 0]) == 0)
			{
				break;
			}
			if (this.go != null)
			{
				Data.aSceneObj.Push(this.go);
				Data.aSceneIndex.Push(index);
				// Column 3 sets the state: "true" makes the object clickable and visible, "false"
				// neither, "show" visible only, and "hide" clickable only. Any other value leaves
				// the object as it is.
				if (Data.aObj[index, 3] == "true")
				{
					this.go.gameObject.collider.enabled = true;
					this.go.gameObject.renderer.enabled = true;
				}
				else if (Data.aObj[index, 3] == "false")
				{
					this.go.gameObject.collider.enabled = false;
					this.go.gameObject.renderer.enabled = false;
				}
				else if (Data.aObj[index, 3] == "show")
				{
					this.go.gameObject.collider.enabled = false;
					this.go.gameObject.renderer.enabled = true;
				}
				else if (Data.aObj[index, 3] == "hide")
				{
					this.go.gameObject.collider.enabled = true;
					this.go.gameObject.renderer.enabled = false;
				}
				// Only rows whose column 10 is 1 and whose column 2 does not parse as a number
				// become inventory icons, with column 2 passed as the icon value.
				if (Data.aObj[index, 10] != string.Empty && UnityBuiltins.parseInt(Data.aObj[index, 10]) == 1 && !double.TryParse(Data.aObj[index, 2], out this.check))
				{
					this.inventory.addInvIcon(index, Data.aObj[index, 2]);
				}
				speakerColors.ChangeName(this.go.gameObject.name, index);
				// SpeakerColors receives the old name before the object is renamed to its row
				// index; later Find calls by index depend on this rename.
				this.go.gameObject.name = index.ToString();
				if ((GUIText)this.go.GetComponent(typeof(GUIText)) != null)
				{
					((GUIText)this.go.GetComponent(typeof(GUIText))).text = Data.aText[index];
				}
			}
			// The scene's header row matches the loaded level name. Its column 7 gives the camera
			// count, and the cameras are found as "cam0", "cam1" and so on; only cam0 stays
			// enabled.
			if (UnityBuiltins.parseInt(Data.aObj[index, 0]) == 0 && Data.aObj[index, 1] == Application.loadedLevelName)
			{
				this.startOrder = index;
				Data.camCount = UnityBuiltins.parseInt(Data.aObj[index, 7]);
				for (int cam = 0; cam < Data.camCount; cam++)
				{
					Data.aCams[cam] = GameObject.Find("cam" + cam).camera;
					if (cam > 0)
					{
						Data.aCams[cam].enabled = false;
					}
				}
			}
		}
		Data.curCam = 0;
		((Interpreter)GameObject.Find("PanelInventory").GetComponent(typeof(Interpreter))).StopAtmo(string.Empty);
		this.MGS.GetSceneComponents(UnityBuiltins.parseInt(parts[0]));
		this.SearchForGlobalObjects();
		// Moves the loader to Cam2D's x and y and 200 units further along z. Position is a struct,
		// so each axis is copied out, changed and written back.
		Vector3 position = this.gameObject.transform.position;
		position.x = this.MGS.Cam2D.transform.position.x;
		this.gameObject.transform.position = position;
		position = this.gameObject.transform.position;
		position.y = this.MGS.Cam2D.transform.position.y;
		this.gameObject.transform.position = position;
		position = this.gameObject.transform.position;
		position.z = this.MGS.Cam2D.transform.position.z + 200;
		this.gameObject.transform.position = position;
		// A pending setPlayerPosition restores the stored transform for currentPlayerIndex, except
		// in close-ups. The flag is cleared either way.
		if (Data.setPlayerPosition)
		{
			if (!this.MGS.sceneIsCloseUp)
			{
				this.MGS.Player.transform.localEulerAngles = this.MGS.PlayerPositions[this.MGS.currentPlayerIndex].localEulerAngles;
				this.MGS.Player.transform.localPosition = this.MGS.PlayerPositions[this.MGS.currentPlayerIndex].localPosition;
				this.MGS.ScrollJumpToPlayer();
				((Interpreter)GameObject.Find("PanelInventory").GetComponent(typeof(Interpreter))).Set(this.MGS.Player.name + ",false");
			}
			Data.setPlayerPosition = false;
		}
		else
		{
			// Without the flag, an explicit position from para wins. Otherwise a non-close-up
			// scene uses its default waypoint's name minus its first character, and throws if it
			// has none.
			if (parts.Length >= 2)
			{
				this.MGS.SetPlayerPosition(parts[1], true);
			}
			else if (!this.MGS.sceneIsCloseUp)
			{
				((Interpreter)GameObject.Find("PanelInventory").GetComponent(typeof(Interpreter))).Set(this.MGS.Player.name + ",false");
				this.MGS.ResetWalkMeshes();
				if (this.MGS.defaultWayPoint != null)
				{
					this.MGS.SetPlayerPosition(this.MGS.defaultWayPoint.name.Substring(1));
				}
				else
				{
					throw new System.Exception("Kein Defaultpunkt gesetzt! Ziehe Waypoint in SceneInfos!");
				}
			}
			this.MGS.ScrollJumpToPlayer();
			if (parts.Length >= 3)
			{
				print("Need to Walk");
				((Interpreter)GameObject.Find("PanelInventory").GetComponent(typeof(Interpreter))).GoTo("player,p" + parts[2] + ",false");
			}
		}
		this.inventory.SetSwitchButton();
		this.inventory.SetInv();
		((Interpreter)GameObject.Find("PanelInventory").GetComponent(typeof(Interpreter))).orderActive = true;
		this.MGS.blockInput = false;
		this.MGS.hideTouchButtons();
		this.MGS.hideTooltip();
		// playMode is enabled only outside the menu; in the menu the interface and inventory are
		// hidden further down.
		if (!Data.menu)
		{
			this.MGS.ResetPanelText();
			this.MGS.playMode = true;
		}
		Data.shadowManager.Check();
		interpreter.music1.pitch = 1F;
		interpreter.inLoadScene = false;
		interpreter.setCutscene(false);
		interpreter.orderThatBlocksInv = false;
		interpreter.playerAnimation = false;
		interpreter.startNewCutscene = true;
		interpreter.SetAction(UnityBuiltins.parseInt(parts[0]), 13);
		if (Data.menu)
		{
			this.MGS.HideInterfaceFull();
			this.inventory.hideInventory();
		}
		// Only the first menu load snapshots the table into aObjBackUp; LoadMainMenu copies it
		// back when returning to the menu.
		if (Data.firstMenuLoad)
		{
			System.Array.Copy(Data.aObj, Data.aObjBackUp, Data.aObj.Length);
			Data.firstMenuLoad = false;
		}
		this.MGS.SceneFadeIn();
		// Hiding the renderer also stops the spin in Update.
		this.gameObject.renderer.enabled = false;
		Data.sync = true;
	}
	
	public virtual void LoadData()
	{
		// Cuts five characters from dataPath and then everything from the last "/". For
		// "/a/b/Data" this gives "/a/b" and then "/a", so the file sought is
		// "/a/Documents/screenplayUpdate.txt".
		string info = Application.dataPath.Substring(0, (Application.dataPath.Length - 5));
		info = info.Substring(0, info.LastIndexOf("/"));
		String text = null;
		String[] lines = null;
		// The update file is read as UTF-16 line by line; otherwise the bundled resource is
		// decoded as UTF-8 and split on "\n".
		if (File.Exists(info + "/Documents/screenplayUpdate.txt"))
		{
			print("Load From Update");
			StreamReader resourceText = new StreamReader(info + "/Documents/screenplayUpdate.txt", System.Text.Encoding.Unicode);
			String str = null;
			ArrayList readLines = new ArrayList();
			while (! resourceText.EndOfStream)
			{
				str = resourceText.ReadLine();
				readLines.Add(str);
			}
			resourceText.Close();
			lines = new String[readLines.Count];
			{
				for (int i = 0; i < readLines.Count; i++)
				{
					lines[i] = readLines[i] as String;
				}
			}
			print("Update geladen");
		}
		else
		{
			myTextFile = ((TextAsset)Resources.Load("Screenplays/screenplay", typeof(TextAsset)));
			text = System.Text.Encoding.UTF8.GetString(myTextFile.bytes);
			lines = ((String[])text.Split("\n" [0]));
			print("Aus Resources geladen");
		}
		Data.aDirectory = ((String[])lines[0].Split(","[0]));
		Data.aObj = (string[,])(System.Array.CreateInstance(typeof(string), new int[]{lines.Length, 16}));
		Data.aObjBackUp = (string[,])(System.Array.CreateInstance(typeof(string), new int[]{lines.Length, 16}));
		{
			for (int i = 1; i < lines.Length; i++)
			{
				String[] temp = lines[i].Split("\t" [0]);
				{
					for (int j = 0; j < temp.Length; j++)
					{
						Data.aObj[i - 1, j] = temp[j];
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Applies an update file only if one exists. Just columns 11 and 13 are copied into the live
	/// table, while the whole parsed table replaces aObjBackUp in row-major order.
	/// </summary>
	public virtual void UpdateScreenplay()
	{
		string info = Application.dataPath.Substring(0, (Application.dataPath.Length - 5));
		info = info.Substring(0, info.LastIndexOf("/"));
		if (File.Exists(info + "/Documents/screenplayUpdate.txt"))
		{
			String[] lines = null;
			print("Load From Update");
			StreamReader resourceText = new StreamReader(info + "/Documents/screenplayUpdate.txt", System.Text.Encoding.Unicode);
			String str = null;
			ArrayList readLines = new ArrayList();
			while (! resourceText.EndOfStream)
			{
				str = resourceText.ReadLine();
				readLines.Add(str);
			}
			resourceText.Close();
			lines = new String[readLines.Count];
			int i;
			{
				for (i = 0; i < readLines.Count; i++)
				{
					lines[i] = readLines[i] as String;
				}
			}
			String[,] obj = (string[,])(System.Array.CreateInstance(typeof(string), new int[]{lines.Length, 16}));
			int j1 = 1;
			while (j1 < lines.Length)
			{
				String[] temp = lines[j1].Split("\t" [0]);
				{
					for (int j = 0; j < temp.Length; j++)
					{
						obj[j1 - 1, j] = temp[j];
					}
				}
				Data.aObj[j1 - 1, 11] = obj[j1 - 1, 11];
				Data.aObj[j1 - 1, 13] = obj[j1 - 1, 13];
				j1++;
			}
			System.Array.Copy(obj, Data.aObjBackUp, obj.Length);
		}
	}
	
	/// <summary>
	/// Binds objects in the rows after "global" up to the next row whose column 0 is 0. It adds
	/// them to the current scene lists after loadStart has rebuilt them.
	/// </summary>
	public virtual void SearchForGlobalObjects()
	{
		SpeakerColors speakerColors = ( ( SpeakerColors )GameObject.Find( "Main" ).GetComponent( typeof( SpeakerColors ) ) );
		{
			for (int i = this.globalSceneIndex + 1; i < this.objLength; i += 1)
			{
				this.go = GameObject.Find(Data.aObj[i, 1]);
				if (UnityBuiltins.parseInt(Data.aObj[i, 0]) == 0)
				{
					i = this.objLength + 1;
					break;
				}
				if (this.go != null)
				{
					speakerColors.ChangeName(this.go.gameObject.name, i);
					this.go.gameObject.name = i.ToString();
					Data.aSceneObj.Push(this.go);
					Data.aSceneIndex.Push(i);
					// Objects on layer 15 are registered and renamed, but their collider and
					// renderer are left unchanged.
					if (this.go.layer != 15)
					{
						if (Data.aObj[i, 3] == "true")
						{
							this.go.gameObject.collider.enabled = true;
							this.go.gameObject.renderer.enabled = true;
						}
						else
						{
							if (Data.aObj[i, 3] == "false")
							{
								this.go.gameObject.collider.enabled = false;
								this.go.gameObject.renderer.enabled = false;
							}
							else
							{
								if (Data.aObj[i, 3] == "show")
								{
									this.go.gameObject.collider.enabled = false;
									this.go.gameObject.renderer.enabled = true;
								}
								else
								{
									if (Data.aObj[i, 3] == "hide")
									{
										this.go.gameObject.collider.enabled = true;
										this.go.gameObject.renderer.enabled = false;
									}
								}
							}
						}
					}
				}
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
