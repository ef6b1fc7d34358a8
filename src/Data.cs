/*
 * Holds the game's global state as static fields that other classes read and write directly. Load
 * pulls save games, the autosave, options and texts from PlayerPrefs.
 * LocalizationManager.locaManager must exist first, because UpdateLocaData dereferences it without
 * a check. Each save game is one '|'-separated string built by SaveString from MGS, the script
 * table aObj, the diary and the inventory. aSaveGames keeps these strings by slot index, and they
 * are stored joined with '~'.
 */
using System;
using System.Globalization;
using UnityEngine;
using Array = UnityScript.Lang.Array;

/// <summary>
/// Data: der globale Spielzustand. Drehbuch-Tabellen, Flags des Spielablaufs, Optionen und die Spielstände.
/// </summary>
public static class Data
{
	/// <summary>
	/// SaveString reads the player, characters and diary through this, so it must be set before any
	/// save.
	/// </summary>
	public static MainGameScript MGS;

	//Drehbuch
	public static string[,] aObj;
	public static string[,] aObjBackUp;
	public static string[] aDirectory;
	public static string[] aText = new string[0];

	//Objekte der aktuellen Szene
	public static Array aSceneObj = new Array();
	public static Array aSceneIndex = new Array();
	public static Array aSceneObjWayPoints = new Array();

	//Ablauf
	public static bool sync;
	public static bool menu;
	public static bool blockMenuInput;
	public static bool clickRecognized;
	public static bool clickOutOfSafeFrame;
	public static bool interpreterWork;
	public static bool wantsToMenu;
	public static bool cinema;
	public static bool cinemaAvailable;
	public static bool setPlayerPosition;
	public static bool firstMenuLoad = true;
	public static bool viewActive;
	public static string orderTemp;

	public static int currentSceneIndex;
	public static int menuScene;

	//Timer (Drehbuch)
	public static int timersArray;
	public static bool timersActive;
	/// <summary>
	/// Parallel to timerName: index i holds the value of the timer named timerName[i].
	/// </summary>
	public static Array timer = new Array();
	public static Array timerName = new Array();

	//Kameras
	public static Camera[] aCams = new Camera[32];
	public static int camCount;
	public static int curCam;
	public static int curCamSave;
	public static int camMove = 1;
	public static int camMoveSave = 1;
	public static Vector2 camRot;

	//Inventar und Aktionen
	public static int curIndexOnMouse = -1;
	public static int curIconOnMouse = -1;
	public static int actionSave = -1;
	public static int activeSwitchButton = -1;

	//Darstellung
	public static TouchLayouts touchLayout;
	public static AspectRatioMode usedAspectRatioMode;
	public static float scaleFactor = 1;
	public static float widthPercentUsedInSafeFrame = 1;
	public static bool isIPhone = true;
	public static GameObject closeUpButton;
	public static bool closeUpButtonActive;

	//Optionen (Lautstärke 0..5)
	public static float musicStrength = 3;
	public static float soundStrength = 3;
	public static bool shadow = true;
	public static bool activateSleep;
	public static bool antialiasing;
	public static bool subtitles = true;
	public static bool askRating = true;
	public static bool[] GameProgressArray = new bool[0];

	//Video-Untertitel
	public static string subtitlesNames = string.Empty;
	public static string subtitlesTexts = string.Empty;
	public static string[,] subtitlesTimes;
	public static bool videoSubtitlesShowing;

	//Spielstände
	public static string autoSave = string.Empty;
	/// <summary>
	/// One save string per slot; the slot number is the index.
	/// </summary>
	public static Array aSaveGames = new Array();

	public static myiCloudManager iCloudManager;
	public static ShadowManager shadowManager = new ShadowManager();

	/// <summary>
	/// Beim Start: Spielstände, AutoSave, Optionen und Texte laden.
	/// </summary>
	public static void Load()
	{
		aSaveGames = new Array();
		string saves = PlayerPrefs.GetString("saveGames", string.Empty);
		// An empty key means no saves; splitting an empty string would instead create one empty
		// save.
		if (saves != string.Empty)
			foreach (string s in saves.Split('~')) aSaveGames.Push(s);
		autoSave = PlayerPrefs.GetString("autoSave", string.Empty);
		LoadGameProperties(true);
		UpdateLocaData();
	}

	public static void Save()
	{
		PlayerPrefs.SetString("saveGames", aSaveGames.join("~"));
		PlayerPrefs.Save();
	}

	public static void SaveFromSlot(int slot)
	{
		string save = SaveString(true);
		// A slot at or beyond the end appends. With 3 saves, slot 3 and slot 7 both become index
		// 3.
		if (slot >= aSaveGames.length) aSaveGames.Push(save);
		else aSaveGames[slot] = save;
		Save();
	}

	public static void DeleteFromSlot(int slot)
	{
		// A slot out of range removes nothing, but the list is still written back.
		if (slot < aSaveGames.length) aSaveGames.RemoveAt(slot);
		Save();
	}

	public static void SaveAutoSave()
	{
		// Built with slot false, so the states part has no trailing '#'.
		autoSave = SaveString(false);
		PlayerPrefs.SetString("autoSave", autoSave);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Spielstand: Szene|Ort|Bild|Datum|Spieler|Wechselbutton|Tagebuch|Figuren|Inventar|Besitzer|Objektzustände
	/// (so wie MainGameScript.LoadFromSlot / LoadAutoSave und SaveSlotFunctions.Init ihn lesen).
	/// </summary>
	private static string SaveString(bool slot)
	{
		CultureInfo c = CultureInfo.InvariantCulture;
		// Stores the current player's position first, except in a close-up scene.
		if (MGS.Player && !MGS.sceneIsCloseUp) MGS.SavePlayerInfos();

		string characters = string.Empty;
		// One entry per playable character, joined with '#': scene, local position and euler
		// angles. The invariant culture keeps '.' as the decimal mark, as in "3,1.5,0,2,0,90,0".
		for (int i = 0; i < MGS.PlayableCharacters.Length; i++)
		{
			Transform t = MGS.PlayerPositions[i];
			if (i > 0) characters += "#";
			characters += MGS.PlayerScenes[i] + "," + t.localPosition.x.ToString(c) + "," + t.localPosition.y.ToString(c) + "," + t.localPosition.z.ToString(c)
				+ "," + t.localEulerAngles.x.ToString(c) + "," + t.localEulerAngles.y.ToString(c) + "," + t.localEulerAngles.z.ToString(c);
		}

		//laufende Timer in die Variable "timers" schreiben
		string timers = "false";
		// With no timers this stays "false". Timers A=5 and B=2 give "A$5" after i=0 and "A$5$B$2"
		// after i=1.
		for (int i = 0; i < timer.length; i++)
			timers = (i == 0 ? string.Empty : timers + "$") + timerName[i] + "$" + timer[i];
		// Written before the state loop, so the timers become part of the saved states.
		aObj[timersArray, 3] = timers;

		string states = string.Empty;
		int rows = aObj.GetLength(0);
		for (int i = 0; i < rows; i++)
			states += aObj[i, 3] + "," + aObj[i, 8] + "," + aObj[i, 9] + "," + aObj[i, 10] + (slot || i < rows - 1 ? "#" : string.Empty);

		MenuDiaryPanel diary = (MenuDiaryPanel)MGS.Diary.GetComponent(typeof(MenuDiaryPanel));
		Inventory inventory = (Inventory)GameObject.Find("PanelInventory").GetComponent(typeof(Inventory));

		// currentSceneIndex fills both the scene field and the place field. Column 2 of the
		// scene's row follows as the picture, then the date with its format's trailing space.
		return currentSceneIndex + "|" + currentSceneIndex + "|" + aObj[currentSceneIndex, 2] + "|" + DateTime.Now.ToString("dd.MM.yyyy HH:mm ", c)
			+ "|" + MGS.currentPlayerIndex + "|" + activeSwitchButton + "|" + diary.Save() + "|" + characters + "|" + inventory.Save() + "|" + states;
	}

	/// <summary>
	/// Optionen, Fortschritt und Sprachen sichern.
	/// </summary>
	public static void SaveGameProperties()
	{
		PlayerPrefs.SetFloat("musicStrength", musicStrength);
		PlayerPrefs.SetFloat("soundStrength", soundStrength);
		// Booleans are stored as 1 or 0 ints.
		PlayerPrefs.SetInt("shadow", shadow ? 1 : 0);
		PlayerPrefs.SetInt("activateSleep", activateSleep ? 1 : 0);
		PlayerPrefs.SetInt("antialiasing", antialiasing ? 1 : 0);
		PlayerPrefs.SetInt("subtitles", subtitles ? 1 : 0);
		PlayerPrefs.SetInt("askRating", askRating ? 1 : 0);

		string progress = string.Empty;
		// One character per progress flag, for example "101" for three flags.
		foreach (bool b in GameProgressArray) progress += b ? "1" : "0";
		PlayerPrefs.SetString("progress", progress);

		LocalizationManager loca = LocalizationManager.locaManager;
		if (loca != null)
		{
			// The three enum names joined with ','; LoadGameProperties parses them back with
			// Enum.Parse.
			PlayerPrefs.SetString("language", loca.speechLanguage + "," + loca.textLanguage + "," + loca.graphicLanguage);
			PlayerPrefs.SetString("readyLanguages", string.Join(",", loca.readyLanguages));
			PlayerPrefs.SetInt("needToShowNoLanguageSign", loca.needToShowNoLanguageSign ? 1 : 0);
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Optionen laden; mit all auch den Fortschritt und die Sprachen.
	/// </summary>
	public static void LoadGameProperties(bool all)
	{
		// Each current value serves as the default, so a missing key leaves that option unchanged.
		musicStrength = PlayerPrefs.GetFloat("musicStrength", musicStrength);
		soundStrength = PlayerPrefs.GetFloat("soundStrength", soundStrength);
		shadow = PlayerPrefs.GetInt("shadow", shadow ? 1 : 0) == 1;
		activateSleep = PlayerPrefs.GetInt("activateSleep", activateSleep ? 1 : 0) == 1;
		antialiasing = PlayerPrefs.GetInt("antialiasing", antialiasing ? 1 : 0) == 1;
		subtitles = PlayerPrefs.GetInt("subtitles", subtitles ? 1 : 0) == 1;
		askRating = PlayerPrefs.GetInt("askRating", askRating ? 1 : 0) == 1;
		if (!all) return;

		string progress = PlayerPrefs.GetString("progress", string.Empty);
		// Reads only as many flags as both lengths allow: "101" with 5 flags sets the first three
		// and leaves the other two unchanged.
		for (int i = 0; i < progress.Length && i < GameProgressArray.Length; i++) GameProgressArray[i] = progress[i] == '1';

		LocalizationManager loca = LocalizationManager.locaManager;
		if (loca == null) return;
		string[] language = PlayerPrefs.GetString("language", string.Empty).Split(',');
		// Applied only with exactly three parts; an empty key splits into one part and is skipped.
		// An unknown name makes Enum.Parse throw.
		if (language.Length == 3)
		{
			loca.speechLanguage = (LocaManagerEdit.Language)Enum.Parse(typeof(LocaManagerEdit.Language), language[0]);
			loca.textLanguage = (LocaManagerEdit.Language)Enum.Parse(typeof(LocaManagerEdit.Language), language[1]);
			loca.graphicLanguage = (LocaManagerEdit.Language)Enum.Parse(typeof(LocaManagerEdit.Language), language[2]);
		}
		// Cleared and rebuilt; empty entries are skipped, so a missing key yields an empty list.
		loca.readyLanguages.Clear();
		foreach (string l in PlayerPrefs.GetString("readyLanguages", string.Empty).Split(','))
			if (l != string.Empty) loca.readyLanguages.Add((LocaManagerEdit.Language)Enum.Parse(typeof(LocaManagerEdit.Language), l));
		loca.needToShowNoLanguageSign = PlayerPrefs.GetInt("needToShowNoLanguageSign", loca.needToShowNoLanguageSign ? 1 : 0) == 1;
	}

	/// <summary>
	/// Texte der Textsprache laden: Resources/Localization/[Sprache]/text, Zeile n = Text n.
	/// </summary>
	public static void UpdateLocaData()
	{
		// For German text the path is "Localization/ge/text".
		TextAsset file = (TextAsset)Resources.Load("Localization/" + LocalizationManager.locaManager.GetContentPath("text") + "/text", typeof(TextAsset));
		string[] lines = file != null ? file.text.Split('\n') : new string[0];
		int rows = aObj != null ? aObj.GetLength(0) : 0;
		// At least one entry per aObj row: 120 lines and 150 rows give 150 entries, the last 30
		// empty. TrimEnd removes the '\r' of CRLF files.
		aText = new string[Math.Max(lines.Length, rows)];
		for (int i = 0; i < aText.Length; i++) aText[i] = i < lines.Length ? lines[i].TrimEnd('\r') : string.Empty;
	}

	/// <summary>
	/// Kombinationszeile (Typ 20/21 direkt nach dem Objekt), deren Spalte 12 den gehaltenen Gegenstand nennt; sonst -1.
	/// </summary>
	public static int GetObjKombi(int obj, int held, ObjTypes kind)
	{
		if (obj < 0 || held < 0) return -1;
		// Scans only the rows right after obj while their type is 20 or 21. With obj 40, rows 41
		// and 42 of type 20, and row 43 of type 5, only 41 and 42 are checked. Column 12 must
		// equal held written in decimal.
		for (int x = obj + 1; x < aObj.GetLength(0); x++)
		{
			if (aObj[x, 0] != "20" && aObj[x, 0] != "21") break;
			if (aObj[x, 12] == held.ToString()) return x;
		}
		return -1;
	}
}
