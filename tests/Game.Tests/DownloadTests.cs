/*
 * Runs the language-pack and screenplay downloads against a local Server whose Files map serves
 * bytes by name, with GameHost.Server pointed at it before Play.Start. Each test drives the menus
 * with clicks, then steps the game until the background request settles, and checks the saved
 * files, the chosen language and the panels shown.
 */
using System.IO;
using System.IO.Compression;
using System.Text;
using Player;
using UnityEngine;
using Xunit;

// Language packs and screenplay updates, fetched from a server on this machine.
public class DownloadTests
{
	/// <summary>
	/// Polls at most 300 times, sleeping 5 ms and stepping one frame each time, so a web request
	/// can finish; on timeout it just returns and the asserts that follow fail.
	/// </summary>
	static void StepUntil(System.Func<bool> done)
	{
		for (int i = 0; i < 300 && !done(); i++) { System.Threading.Thread.Sleep(5); GameHost.Step(); }
	}

	/// <summary>
	/// Builds a one-entry zip in memory from the German key line; leaveOpen keeps m usable after
	/// the archive is disposed, and disposing is what writes the archive's directory.
	/// </summary>
	static byte[] RussianPack()
	{
		MemoryStream m = new MemoryStream();
		using (ZipArchive zip = new ZipArchive(m, ZipArchiveMode.Create, true))
		using (Stream s = zip.CreateEntry("nina/schluessel.wav").Open())
		{
			byte[] wav = File.ReadAllBytes(Path.Combine(Play.Resources, "Localization/ge/speech/nina/schluessel.wav"));
			s.Write(wav, 0, wav.Length);
		}
		return m.ToArray();
	}

	[Fact]
	public void LanguagePackIsDownloadedSavedAndSpoken()
	{
		using (Server server = new Server())
		{
			server.Files["loca_ru.unity3d"] = RussianPack();
			GameHost.Server = server.Address;
			string data = Play.Start();
			GameHost.Click("BtnOptions");
			// Three clicks cycle the speech language to Russian, which has no pack yet.
			for (int i = 0; i < 3; i++) GameHost.Click("BtnSpeechLanguage");
			Assert.True(LocalizationManager.chosenNotReadyLanguage);
			GameHost.Click("BtnBack");
			Assert.Contains("DownloadRequester", Play.Line("panels"));
			GameHost.Click("BtnDownloadYes");
			StepUntil(() => !Play.InMainMenu("DownloadProgress").activeSelf);
			Assert.True(File.Exists(Path.Combine(data, "Documents/loca_ru.unity3d")));
			Assert.Equal("Russian", LocalizationManager.locaManager.speechLanguage.ToString());
			Assert.Contains(LocaManagerEdit.Language.Russian, LocalizationManager.locaManager.readyLanguages);
			Assert.False(Data.blockMenuInput);

			GameHost.Click("BtnBack");
			GameHost.Click("BtnStart");
			GameHost.Wait(2);
			GameHost.Click("Drawer");
			GameHost.Wait(0.5f);
			// The clip is named after the wav copied into the pack, so this name shows the Russian
			// pack's sound is the one played.
			Assert.Equal("schluessel", GameObject.Find("PanelInventory").GetComponent<Interpreter>().aSource.clip.name);
			Play.NoErrors();
		}
	}

	[Fact]
	public void ChosenPackThatIsThereIsKept()
	{
		// The pack is already in Documents and no server is set, so confirming must use it without
		// opening the download requester.
		string data = Play.NewDataFolder();
		Directory.CreateDirectory(Path.Combine(data, "Documents"));
		File.WriteAllBytes(Path.Combine(data, "Documents/loca_ru.unity3d"), RussianPack());
		Play.Start(data);
		GameHost.Click("BtnOptions");
		for (int i = 0; i < 3; i++) GameHost.Click("BtnSpeechLanguage");
		GameHost.Click("BtnBack");
		GameHost.Click("BtnDownloadYes");
		Assert.True(File.Exists(Path.Combine(data, "Documents/loca_ru.unity3d")));
		Assert.Equal("Russian", LocalizationManager.locaManager.speechLanguage.ToString());
		Assert.DoesNotContain("DownloadRequester", Play.Line("panels"));
	}

	[Fact]
	public void FailedOrOfflineDownloadShowsTheError()
	{
		using (Server server = new Server())
		{
			GameHost.Server = server.Address;
			string data = Play.Start();
			GameHost.Click("BtnOptions");
			for (int i = 0; i < 3; i++) GameHost.Click("BtnSpeechLanguage");
			GameHost.Click("BtnBack");
			GameHost.Click("BtnDownloadYes");
			// The server holds no file, so the request fails and the error requester appears.
			StepUntil(() => GameObject.Find("DownloadErrorRequester"));
			Assert.Contains("DownloadErrorRequester", Play.Line("panels"));
			Assert.Empty(LocalizationManager.locaManager.readyLanguages);
			Assert.False(File.Exists(Path.Combine(data, "Documents/loca_ru.unity3d")));
			GameHost.Click("DownloadErrorRequesterOk");

			// With no network the second try shows the error at once, without stepping.
			Application.internetReachability = NetworkReachability.NotReachable;
			GameHost.Click("BtnLanguageDownload");
			GameHost.Click("BtnDownloadYes");
			Assert.Contains("DownloadErrorRequester", Play.Line("panels"));
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}
	}

	[Fact]
	public void ScreenplayUpdateReplacesTheScripts()
	{
		using (Server server = new Server())
		{
			string[] lines = File.ReadAllText(Path.Combine(Play.Resources, "Screenplays/screenplay.txt")).TrimEnd('\n').Split('\n');
			// RowIn skips the header line and returns the index minus one to match Data.aObj rows,
			// so one is added back here.
			string[] drawer = lines[Play.RowIn(lines, "Drawer") + 1].Split('\t');
			drawer[11] = "44";
			drawer[3] = "false";
			lines[Play.RowIn(lines, "Drawer") + 1] = string.Join("\t", drawer);
			// The update is UTF-16 with a byte order mark; the Drawer row now has 44 in column 11
			// and false in column 3.
			server.Files["screenplayUpdate.txt"] = Encoding.Unicode.GetBytes("\uFEFF" + string.Join("\n", lines));
			GameHost.Server = server.Address;
			string data = Play.Start();
			GameHost.Click("BtnUpdateScreenplay");
			StepUntil(() => Data.aObj[Play.Row("Drawer"), 11] == "44");
			Assert.Equal("44", Data.aObj[Play.Row("Drawer"), 11]);
			// Column 3 keeps its running value while the backup table takes the downloaded false.
			Assert.Equal("true", Data.aObj[Play.Row("Drawer"), 3]);
			Assert.Equal("false", Data.aObjBackUp[Play.Row("Drawer"), 3]);
			Play.Start(data);
			Assert.Equal("MainMenu", Application.loadedLevelName);
			Assert.Equal("44", Data.aObj[Play.Row("Drawer"), 11]);
			Play.NoErrors();

			// the server has no update: the one there stays, and the game still starts with it
			server.Files.Clear();
			GameHost.Click("BtnUpdateScreenplay");
			// Waits for the request itself to finish, then two more frames so its handling runs
			// before the restart.
			StepUntil(() => GameObject.Find("BtnUpdateScreenplay").GetComponent<DownloadSP>().w.isDone);
			GameHost.Step(2);
			Play.Start(data);
			Assert.Equal("MainMenu", Application.loadedLevelName);
			Assert.Equal("44", Data.aObj[Play.Row("Drawer"), 11]);
			Play.NoErrors();
		}
	}
}
