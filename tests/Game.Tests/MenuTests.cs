/*
 * Plays the main menu through GameHost clicks, key presses and touches, each test starting from a
 * fresh data folder via Play.Start or Play.NewGame. Tests cover the first-start notice, new game
 * and continue, save slots, options that must persist across a restart on the same folder,
 * languages, credits, quitting, social links and iCloud slot mirroring. Assertions read the text
 * lines GameHost.Show prints, through Play.Line, along with the static Data tables and
 * PlayerPrefs.
 */
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

// The main menu, played as a person plays it.
public class MenuTests
{
	[Fact]
	public void BootReachesTheMainMenuWithTheFirstStartNotice()
	{
		// closeNotice false keeps the first-start notice open so its panel can be checked.
		Play.Start(closeNotice: false);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Contains("NoLanguageInformation", Play.Line("panels"));
		Assert.Equal(Play.Row("MainMenu"), Data.menuScene);
		GameHost.Click("BtnNoLanguageOk");
		Assert.Contains("BtnStart", Play.Line("buttons"));
		// A fresh folder has no autosave, so Continue is not offered.
		Assert.DoesNotContain("BtnContinue", Play.Line("buttons"));
		Play.NoErrors();
	}

	[Fact]
	public void NewGameStartsTheFirstSceneAndAutosaves()
	{
		Play.NewGame();
		Assert.Equal("Room1", Application.loadedLevelName);
		Assert.Equal("Door (Tür), Drawer (Schublade), Picture (Sternkarte), Professor (Professor)", Play.Line("hotspots"));
		Assert.Equal("music", GameObject.Find("PanelInventory").GetComponent<Interpreter>().music1.clip.name);
		Assert.Equal("-4.0, -2.0", Play.Line("player"));
		// The autosave string starts with the row of the current scene followed by a bar.
		Assert.StartsWith(Play.Row("Room1") + "|", PlayerPrefs.GetString("autoSave"));
		Assert.False(GameObject.Find("AutoSavePanel"));
		Play.NoErrors();
	}

	[Fact]
	public void ContinueResumesTheAutosave()
	{
		Play.NewGame();
		Play.TakeKey();
		GameHost.Click("Door");
		GameHost.Wait(3);
		// Saves now so the autosave holds Room2 with the key when Continue reads it.
		Data.SaveAutoSave();
		GameHost.Key("Escape");
		GameHost.Click("BtnToMainMenu");
		GameHost.Click("BtnMenuNoSave");
		GameHost.Wait(2);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		GameHost.Click("BtnContinue");
		GameHost.Wait(2);
		Assert.Equal("Room2", Application.loadedLevelName);
		Assert.Contains("Schlüssel", Play.Line("inventory"));
		Assert.Equal("true", Data.aObj[Play.Row("drawerOpened"), 3]);
		Play.NoErrors();

		// a tap that the device does not turn into mouse messages: the button's own touch handling loads it
		GameHost.Key("Escape");
		GameHost.Click("BtnToMainMenu");
		GameHost.Click("BtnMenuNoSave");
		GameHost.Wait(2);
		// The setting is static, so finally puts it back even if Touch throws, keeping later tests
		// on mouse emulation.
		Input.simulateMouseWithTouches = false;
		try { GameHost.Touch("BtnContinue"); }
		finally { Input.simulateMouseWithTouches = true; }
		GameHost.Wait(2);
		Assert.Equal("Room2", Application.loadedLevelName);
	}

	[Fact]
	public void SavedSlotLoadsBackSceneInventoryDiaryAndStates()
	{
		Play.NewGame();
		Play.TakeKey();
		GameHost.Click("Door");
		GameHost.Wait(3);
		GameHost.Key("Escape");
		Play.SaveToNewSlot();
		Assert.Equal(1, Data.aSaveGames.length);
		Assert.DoesNotContain("PanelInGameLoadSave", Play.Line("panels"));
		Assert.False(Data.MGS.blockInput);

		GameHost.Key("Escape");
		GameHost.Click("BtnToMainMenu");
		GameHost.Click("BtnMenuNoSave");
		GameHost.Wait(2);
		// Back in the menu the drawer's state has been reset; only loading the slot brings true
		// back.
		Assert.Equal("false", Data.aObj[Play.Row("drawerOpened"), 3]);
		GameHost.Click("BtnLoad");
		Assert.Contains("Flur", Play.Line("slots"));
		GameHost.Click("BtnSlotsUp");
		// One click up gives scroll index 1; the click down then comes before loading the slot.
		Assert.Equal(1, GameObject.Find("PanelMLoadSave").GetComponent<MenuLoadSavePanel>().scrollIndex);
		GameHost.Click("BtnSlotsDown");
		GameHost.Click("BtnSlotLoad");
		GameHost.Wait(2);
		Assert.Equal("Room2", Application.loadedLevelName);
		Assert.Contains("Schlüssel", Play.Line("inventory"));
		Assert.Equal("true", Data.aObj[Play.Row("drawerOpened"), 3]);
		// Wrapping the trimmed diary string in slashes makes the check exact: only the single
		// entry 30 passes, not an empty list or extra entries.
		Assert.Equal("/30/", "/" + GameObject.Find("PanelDiary").GetComponent<MenuDiaryPanel>().Save().Trim(';'));
		Play.NoErrors();
	}

	[Fact]
	public void LongPressShowsDeleteAndDeletingAsksFirst()
	{
		Play.NewGame();
		GameHost.Key("Escape");
		Play.SaveToNewSlot();
		GameHost.Key("Escape");
		GameHost.Click("BtnToMainMenu");
		GameHost.Click("BtnMenuNoSave");
		GameHost.Wait(2);
		GameHost.Click("BtnLoad");
		// A 1.5 second hold on the slot counts as a long press and reveals the delete button.
		GameHost.Hold("SaveSlot(Clone)", 1.5f);
		Assert.Contains("BtnSlotDelete", Play.Line("buttons"));
		GameHost.Click("BtnSlotDelete");
		Assert.Contains("SaveRequest", Play.Line("panels"));
		// Cancelling the confirmation leaves the slot in place.
		GameHost.Click("BtnCancel");
		Assert.Equal(1, Data.aSaveGames.length);
		GameHost.Hold("SaveSlot(Clone)", 1.5f);
		GameHost.Click("BtnSlotDelete");
		GameHost.Click("BtnDeleteYes");
		Assert.Equal(0, Data.aSaveGames.length);
		Assert.Equal("", Play.Line("slots"));
		// Deleting the last slot also empties the stored list in PlayerPrefs.
		Assert.Equal("", PlayerPrefs.GetString("saveGames"));
		Play.NoErrors();
	}

	[Fact]
	public void OptionsChangeAndSurviveARestart()
	{
		string data = Play.Start();
		GameHost.Click("BtnOptions");
		Assert.True(Play.InMainMenu("CheckSubtitles").GetComponent<GUI_CheckBoxButton>().isChecked);
		// Music and sound both start at strength 3, so one minus and one plus give 2 and 4, as
		// checked after the restart.
		GameHost.Click("MusicBarMinus");
		GameHost.Click("SoundBarPlus");
		GameHost.Click("CheckShadow");
		GameHost.Click("CheckAntialiasing");
		GameHost.Click("CheckSubtitles");
		Assert.Equal(4, QualitySettings.antiAliasing);
		Assert.False(Play.InMainMenu("MusicBarStep2").activeSelf);
		Assert.True(Play.InMainMenu("MusicBarStep1").activeSelf);
		Assert.Equal(0, QualitySettings.shadowDistance);
		// At music strength 2 the expected music volume is 2/15.
		Assert.Equal(2f / 15, GameObject.Find("PanelInventory").GetComponent<Interpreter>().music1.volume);
		GameHost.Click("BtnBack");
		Assert.Contains("BtnStart", Play.Line("buttons"));

		// Restarting on the same folder shows the settings were written, and the notice is not
		// shown again.
		Play.Start(data);
		Assert.Equal(2, Data.musicStrength);
		Assert.Equal(4, Data.soundStrength);
		Assert.False(Data.shadow);
		Assert.False(Data.subtitles);
		Assert.DoesNotContain("NoLanguageInformation", Play.Line("panels"));
		Play.NoErrors();
	}

	[Fact]
	public void InGameOptionsApplyAndSurviveARestart()
	{
		string data = Play.Start();
		GameHost.Click("BtnStart");
		GameHost.Wait(2);
		GameHost.Key("Escape");
		GameHost.Click("BtnInGameOptions");
		Assert.Contains("PanelOptionsGUI", Play.Line("panels"));
		GameHost.Click("MusicBarMinus");
		GameHost.Click("CheckShadow");
		GameHost.Click("BtnResume");
		Assert.DoesNotContain("PanelOptionsGUI", Play.Line("panels"));
		Assert.True(Data.MGS.playMode);
		Assert.Equal(2f / 15, GameObject.Find("PanelInventory").GetComponent<Interpreter>().music1.volume);
		Assert.Equal(0, QualitySettings.shadowDistance);

		Play.Start(data);
		GameHost.Click("BtnOptions");
		// Only music and shadow were changed in the game, so sound keeps its starting 3.
		Assert.StartsWith("music 2, sound 3, shadow False", Play.Line("options"));
		// InMainMenu picks the menu's checkbox, not the in-game panel's checkbox of the same name.
		Assert.False(Play.InMainMenu("CheckShadow").GetComponent<GUI_CheckBoxButton>().isChecked);
		Play.NoErrors();
	}

	[Fact]
	public void TextLanguageSwitchesTheTexts()
	{
		Play.Start();
		GameHost.Click("BtnOptions");
		// One click switches the texts to English; the hotspot label and the look text then appear
		// in English.
		GameHost.Click("BtnTextLanguage");
		GameHost.Click("BtnBack");
		Assert.Equal("English", LocalizationManager.locaManager.textLanguage.ToString());
		GameHost.Click("BtnStart");
		GameHost.Wait(2);
		Assert.Contains("Drawer (Drawer)", Play.Line("hotspots"));
		// Button 1 is the right button, which looks at the hotspot.
		GameHost.Click("Drawer", 1);
		Assert.Equal("An old drawer.", Play.Line("text"));
		Play.NoErrors();
	}

	[Fact]
	public void FrenchAndRussianShowAsTheyWereChosen()
	{
		Play.Start();
		GameHost.Click("BtnOptions");
		GameHost.Click("BtnSpeechLanguage");
		GameHost.Click("BtnSpeechLanguage");
		Assert.Equal("French", LocalizationManager.locaManager.speechLanguage.ToString());
		GameHost.Click("BtnBack");
		GameHost.Click("BtnOptions");
		// Reopening the options must show French still selected, at index 2, with its texture.
		GUI_LocaTestButton speech = Play.InMainMenu("BtnSpeechLanguage").GetComponent<GUI_LocaTestButton>();
		Assert.Equal(2, speech.currentLanguage);
		Assert.Same(speech.languageTexture[2], speech.visualization.renderer.material.mainTexture);
		GameHost.Click("BtnSpeechLanguage");
		// The next language, index 3, has no pack, so the download button appears.
		Assert.Equal(3, speech.currentLanguage);
		Assert.True(Play.InMainMenu("BtnLanguageDownload").activeSelf);
	}

	[Fact]
	public void CreditsRollAndBackHidesThem()
	{
		Play.Start();
		GameHost.Click("BtnCredits");
		Assert.Contains("PanelCredits", Play.Line("panels"));
		GameHost.Click("BtnBack");
		Assert.DoesNotContain("PanelCredits", Play.Line("panels"));
		Assert.Contains("BtnStart", Play.Line("buttons"));
		GameHost.Click("BtnCredits");
		// Left alone, the credits end by themselves within six seconds and the menu returns.
		GameHost.Wait(6);
		Assert.DoesNotContain("PanelCredits", Play.Line("panels"));
		Assert.Contains("BtnStart", Play.Line("buttons"));
		Play.NoErrors();
	}

	[Fact]
	public void QuitEndsTheGame()
	{
		Play.Start();
		GameHost.Click("BtnQuit");
		Assert.True(Engine.quitRequested);
	}

	[Fact]
	public void FacebookAndTwitterOpenTheirPages()
	{
		Play.Start();
		GameHost.Click("BtnFacebook");
		GameHost.Click("BtnTwitter");
		// Opened URLs are written to the captured output.
		Assert.Contains("OpenURL: https://www.facebook.com/example_game", Play.Output.ToString());
		Assert.Contains("OpenURL: https://www.twitter.com/@example_game", Play.Output.ToString());
	}

	[Fact]
	public void ICloudUploadAndDownloadMirrorTheSlots()
	{
		Play.NewGame();
		GameHost.Key("Escape");
		Play.SaveToNewSlot();
		string save = (string)Data.aSaveGames[0];
		GameHost.Key("Escape");
		GameHost.Click("BtnToMainMenu");
		GameHost.Click("BtnMenuNoSave");
		GameHost.Wait(2);
		GameHost.Click("BtnLoad");
		GameHost.Click("BtnICloudUpload");
		GameHost.Click("BtnICloudUploadYes");
		// The uploaded value is the saved string followed by two tildes; the local copy is then
		// cleared so the download must restore it.
		Assert.Equal(save + "~~", iCloudStore.GetString("saveGames"));
		Data.aSaveGames.Clear();
		GameHost.Click("BtnICloudDownload");
		GameHost.Click("BtnICloudDownloadYes");
		Assert.Equal(1, Data.aSaveGames.length);
		// Locally the string is stored without the tildes.
		Assert.Equal(save, PlayerPrefs.GetString("saveGames"));
		Assert.Contains("Arbeitszimmer", Play.Line("slots"));
		Assert.False(Data.blockMenuInput);
		Play.NoErrors();
	}

	[Fact]
	public void ICloudWithoutNetworkShowsTheError()
	{
		Play.Start();
		// Reachability is a static setting; it is set offline here and put back at the end.
		Application.internetReachability = NetworkReachability.NotReachable;
		GameHost.Click("BtnLoad");
		GameHost.Click("BtnICloudUpload");
		Assert.Contains("ICloudUploadErrorRequester", Play.Line("panels"));
		GameHost.Click("ICloudUploadErrorRequesterOk");
		Assert.False(Data.blockMenuInput);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
	}
}
