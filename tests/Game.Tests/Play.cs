using System;
using System.IO;
using System.Linq;
using Player;
using UnityEngine;

// Runs the game as the Player does, for the tests: a fresh data folder, the menu's first-start notice closed.
public static class Play
{
	/// <summary>
	/// Five levels up from the test build folder, where the game's src/Resources folder lies; the
	/// full path keeps it independent of the working directory.
	/// </summary>
	public static string Resources = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../src/Resources"));
	public static StringWriter Output;
	static readonly string Folders = Path.Combine(Path.GetTempPath(), "tunguska-tests");

	static Play()
	{
		// Runs once per test process before Play is first used, so data folders left by earlier
		// runs are removed and never pile up.
		if (Directory.Exists(Folders)) Directory.Delete(Folders, true);
	}

	public static string NewDataFolder()
	{
		// A GUID in "N" format is 32 hex digits with no hyphens, so every call gives its own empty
		// folder.
		string dir = Path.Combine(Folders, Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	public static string Start(string data = null, RuntimePlatform platform = RuntimePlatform.LinuxPlayer, bool closeNotice = true, int width = 1024, int height = 768)
	{
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		// Without a folder each start is a first start; passing an earlier folder starts on its
		// data again.
		data = data ?? NewDataFolder();
		Engine.Log = TextWriter.Null;
		// A new writer each start, so Output holds only what this start printed.
		Application.Output = Output = new StringWriter();
		GameHost.Start(data, platform, Resources, width, height);
		GameHost.Wait(1);
		// Clicked only when the notice is there.
		if (closeNotice && GameObject.Find("BtnNoLanguageOk") != null) GameHost.Click("BtnNoLanguageOk");
		return data;
	}

	public static void NewGame(RuntimePlatform platform = RuntimePlatform.LinuxPlayer)
	{
		Start(null, platform);
		GameHost.Click("BtnStart");
		GameHost.Wait(2);
	}

	// The main menu's object of that name (the in-game options panel, built before it, holds one of the same name).
	public static GameObject InMainMenu(string name) { return Engine.Objects().Last(o => o.name == name); }

	public static string Show() { return GameHost.Show(); }

	public static string Line(string key)
	{
		string l = Show().Split('\n').FirstOrDefault(s => s.StartsWith(key + ": "));
		// A missing key gives "", which is what the asserts on absent lines expect. With "text:
		// Hallo", skipping key.Length + 2 drops "text: " and leaves "Hallo".
		return l == null ? "" : l.Substring(key.Length + 2).Trim();
	}

	public static int Row(string name)
	{
		// Column 1 holds the row's name; the first match wins, and -1 means none.
		for (int i = 0; i < Data.aObj.GetLength(0); i++) if (Data.aObj[i, 1] == name) return i;
		return -1;
	}

	public static int RowIn(string[] lines, string name)
	{
		for (int i = 1; i < lines.Length; i++) if (lines[i].Split('\t')[1] == name) return i - 1;
		return -1;
	}

	// A script as a screenplay cell runs it (in the unused script column of the variable "currentScene").
	public static void Run(string script)
	{
		int row = Row("currentScene");
		// This overwrites the script cell, so each call replaces the one before.
		Data.aObj[row, 13] = script;
		GameObject.Find("PanelInventory").GetComponent<Interpreter>().SetAction(row, 13);
		GameHost.Step(2);
	}

	// The key from the drawer (the diary opens on it; Escape closes it).
	public static void TakeKey()
	{
		GameHost.Click("Drawer");
		GameHost.Wait(3);
		GameHost.Key("Escape");
	}

	// In the in-game menu: the new-save slot, then yes.
	public static void SaveToNewSlot()
	{
		// First throws when no active "_Save" object exists, i.e. outside the save panel.
		GameHost.Click(Engine.Objects().First(o => o.name.EndsWith("_Save") && o.activeInHierarchy).name);
		GameHost.Click("BtnSaveYes");
		GameHost.Wait(2);
	}

	public static void NoErrors()
	{
		Xunit.Assert.Empty(Engine.Errors);
	}
}
