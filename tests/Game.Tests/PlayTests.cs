/*
 * Plays Room1, Room2 and the close-ups through the GameHost input helpers, checking the lines
 * GameHost.Show prints and the static Data state. Most tests start with Play.NewGame in Room1;
 * HallWithKey goes on to Room2 with the drawer's key taken. Inventory icons are named by an
 * exclamation mark and the item's row, and dialog options by Option and the row, so rows are
 * looked up by name with Play.Row. Button 1 in a click means the right button, which looks; a
 * plain click uses or walks.
 */
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

// Playing a scene: pointing, looking, using, walking, items, dialogs, videos, menus in the game.
public class PlayTests
{
	/// <summary>
	/// Takes the key, walks through the door and waits for Room2 to load.
	/// </summary>
	static void HallWithKey()
	{
		Play.NewGame();
		Play.TakeKey();
		GameHost.Click("Door");
		GameHost.Wait(3);
	}

	[Fact]
	public void PointingShowsTheTooltip()
	{
		Play.NewGame();
		Input.SetMousePosition(GameHost.ScreenPoint(GameHost.Find("Drawer")).Value);
		// Two frames let the hover be picked up before the tooltip line is read.
		GameHost.Step(2);
		Assert.Equal("Schublade", Play.Line("tooltip"));
	}

	[Fact]
	public void RightClickLooksAndClickUsesAfterWalking()
	{
		Play.NewGame();
		GameHost.Click("Drawer", 1);
		Assert.Equal("Eine alte Schublade.", Play.Line("text"));
		Assert.Equal("Nina", Play.Line("speaker"));
		GameHost.Wait(2);
		GameHost.Click("Professor");
		// Right after the click the player has not moved, because the action waits for the walk;
		// after four seconds the Professor's row is the saved action and a dialog is open.
		Assert.Equal("-4.0, -2.0", Play.Line("player"));
		GameHost.Wait(4);
		Assert.Equal(Play.Row("Professor"), Data.actionSave);
		Assert.True(Data.MGS.inDialogState);
		Play.NoErrors();
	}

	[Fact]
	public void ClickOnTheFloorWalksThere()
	{
		Play.NewGame();
		GameHost.Click("WalkMesh");
		GameHost.Wait(1);
		// The floor point clicked puts the player at the origin.
		Assert.Equal("0.0, 0.0", Play.Line("player"));
	}

	[Fact]
	public void ExitWalksThenLeavesAndDoubleClickLeavesAtOnce()
	{
		Play.NewGame();
		GameHost.Click("Door");
		// Three frames are too few to finish the walk, so the scene has not changed yet.
		GameHost.Step(3);
		Assert.Equal("Room1", Application.loadedLevelName);
		GameHost.Wait(3);
		Assert.Equal("Room2", Application.loadedLevelName);
		GameHost.Click("Exit");
		// A second click on the exit leaves without the walk, so one second is enough to arrive in
		// Room1 at 4, 0.
		GameHost.Click("Exit");
		GameHost.Wait(1);
		Assert.Equal("Room1", Application.loadedLevelName);
		Assert.Equal("4.0, 0.0", Play.Line("player"));
	}

	[Fact]
	public void ItemOnHotspotRunsTheCombination()
	{
		HallWithKey();
		GameHost.Click("!" + Play.Row("key"));
		// A plain click on an icon puts the item on the mouse, recorded as its row.
		Assert.Equal(Play.Row("key"), Data.curIndexOnMouse);
		GameHost.Click("Box");
		GameHost.Wait(1);
		Assert.Equal("Die Kiste ist offen!", Play.Line("text"));
		GameHost.Wait(2);
		Assert.Equal("", Play.Line("inventory"));
		// The combination uses up the key and sets progress flag 1.
		Assert.True(Data.GameProgressArray[1]);
		Play.NoErrors();
	}

	[Fact]
	public void ItemWithoutCombinationIsDropped()
	{
		HallWithKey();
		GameHost.Click("!" + Play.Row("key"));
		GameHost.Click("TV");
		// A hotspot with no combination for the item clears the mouse item and shows no text.
		Assert.Equal(-1, Data.curIndexOnMouse);
		Assert.Equal("", Play.Line("text"));
	}

	[Fact]
	public void DialogOptionsRunAndEndTheDialog()
	{
		Play.NewGame();
		GameHost.Click("Professor");
		GameHost.Wait(4);
		string father = "Option" + Play.Row("optFather"), bye = "Option" + Play.Row("optBye");
		// Options are joined by a bar, each given as its object name and then its text.
		Assert.Equal(father + " Wo ist mein Vater? | " + bye + " Auf Wiedersehen.", Play.Line("dialog"));
		GameHost.Click(father);
		Assert.Equal("Guten Tag, Professor!", Play.Line("text"));
		GameHost.Wait(4);
		// After the father option only goodbye remains, and the note's state is set to true.
		Assert.Equal(bye + " Auf Wiedersehen.", Play.Line("dialog"));
		Assert.Equal("true", Data.aObj[Play.Row("note"), 3]);
		GameHost.Click(bye);
		GameHost.Wait(2);
		Assert.False(Data.MGS.inDialogState);
		Assert.Equal("", Play.Line("dialog"));
		Play.NoErrors();
	}

	[Fact]
	public void InventoryIconsLookUseAndCombine()
	{
		Play.NewGame();
		Play.TakeKey();
		// The console adds the note to the inventory by its row.
		GameHost.Console("addInv(" + Play.Row("note") + ",false)");
		GameHost.Wait(1);
		GameHost.Click("!" + Play.Row("note"), 1);
		Assert.Equal("Ein Zettel mit Zahlen: 1 2.", Play.Line("text"));
		GameHost.Wait(2);
		// The note taken to the mouse and dropped on the key icon shows the combination text.
		GameHost.Click("!" + Play.Row("note"));
		GameHost.Click("!" + Play.Row("key"));
		Assert.Equal("Auf dem Zettel steht die Nummer des Tresors.", Play.Line("text"));
	}

	[Fact]
	public void InventoryScrollsWhenFull()
	{
		Play.NewGame();
		// Eight items, key and note alternating, overflow the bar so it scrolls to the right.
		for (int i = 0; i < 8; i++) GameHost.Console("addInv(" + Play.Row(i % 2 == 0 ? "key" : "note") + ",false)");
		GameHost.Wait(1);
		Inventory inventory = GameObject.Find("PanelInventory").GetComponent<Inventory>();
		Assert.True(inventory.scrollIndex > 0);
		GameHost.Click("BtnScrollLeft");
		Assert.Equal(1, inventory.scrollIndex);
		// From index 1 the double-left button goes to 0, and one right step goes back to 1.
		GameHost.Click("BtnScrollLeftTwo");
		Assert.Equal(0, inventory.scrollIndex);
		GameHost.Click("BtnScrollRight");
		Assert.Equal(1, inventory.scrollIndex);
	}

	[Fact]
	public void SkipTextAndPauseTheCutscene()
	{
		Play.NewGame();
		GameHost.Click("Drawer", 1);
		GameHost.Click("PauseButton");
		// Pausing stops game time; space toggles the same pause.
		Assert.Equal(0, Time.timeScale);
		Assert.True(Data.MGS.paused);
		GameHost.Click("PlayButton");
		Assert.Equal(1, Time.timeScale);
		GameHost.Key("space");
		Assert.Equal(0, Time.timeScale);
		GameHost.Key("space");
		GameHost.Click("Door", 1);
		Assert.Equal("", Play.Line("text"));
	}

	[Fact]
	public void VideoPlaysWithSubtitlesPausesAndResumes()
	{
		Play.NewGame();
		GameHost.Click("Door");
		GameHost.Wait(3);
		GameHost.Click("TV");
		// At 2.2 seconds a later subtitle is on screen than at one second, as the replay below
		// checks.
		GameHost.Wait(2.2f);
		Assert.Equal("intro", Play.Line("video"));
		Assert.Equal("...in Tunguska.", Play.Line("subtitle"));
		// Right-clicking the screen pauses the video, and it stays paused through two seconds of
		// waiting.
		GameHost.Click("TV", 1);
		Assert.Equal("intro (paused)", Play.Line("video"));
		GameHost.Wait(2);
		Assert.Equal("intro (paused)", Play.Line("video"));
		GameHost.Click("BtnContinueVideo");
		GameHost.Wait(1.5f);
		// After resuming, the video runs out within 1.5 seconds and control returns to play.
		Assert.Equal("", Play.Line("video"));
		Assert.True(Data.MGS.playMode);
		GameHost.Click("TV");
		GameHost.Wait(1);
		// A replay starts from the beginning, with the first subtitle.
		Assert.Equal("intro", Play.Line("video"));
		Assert.Equal("Es war einmal...", Play.Line("subtitle"));
		Play.NoErrors();
	}

	[Fact]
	public void WideSceneScrollsWithThePlayer()
	{
		Play.NewGame();
		GameHost.Click("Door");
		GameHost.Wait(3);
		ScrollCamera scroll = GameObject.Find("cam0").GetComponent<ScrollCamera>();
		int before = scroll.scrolled;
		// Room2 opens already scrolled; walking to the TV lowers the scroll value.
		Assert.NotEqual(0, before);
		GameHost.Click("TV");
		GameHost.Wait(0.5f);
		Assert.True(scroll.scrolled < before);
		// a jump to the player at the left edge stops the camera at the limit, where the scroll value stops
		Data.MGS.Player.transform.position = GameHost.Find("Exit").transform.position;
		Data.MGS.ScrollJumpToPlayer();
		// The jump must leave the camera's value equal to the scroll the game controller keeps.
		Assert.Equal(Data.MGS.scrolledPixel, scroll.scrolled);
	}

	[Fact]
	public void PillarCoversThePlayerBehindItAndTheLampFlickers()
	{
		Play.NewGame();
		GameHost.Click("Door");
		GameHost.Wait(3);
		GameObject pillar = GameObject.Find("Pillar"), lamp = GameObject.Find("Lamp");
		Texture before = lamp.renderer.material.mainTexture;
		GameHost.Wait(0.5f);
		// The lamp's texture changes within half a second.
		Assert.NotSame(before, lamp.renderer.material.mainTexture);
		Assert.Equal(9, pillar.layer);
		GameHost.Click("TV");
		GameHost.Wait(2);
		// The layer is 9 before the walk and 13 after the player has gone behind the pillar to the
		// TV.
		Assert.Equal(13, pillar.layer);
		Play.NoErrors();
	}

	[Fact]
	public void LoupesMarkTheHotspots()
	{
		Play.NewGame();
		GameHost.Console("setLoupes()");
		Inventory inventory = GameObject.Find("PanelInventory").GetComponent<Inventory>();
		// Room1 has four hotspots, so there are four loupes; the first starts left of x 1 in
		// animation state 2 and has reached x 1.5 after 3.5 seconds.
		Assert.Equal(4, inventory.loupeCounter);
		Assert.True(inventory.loupes[0].transform.position.x < 1);
		Assert.Equal(2, inventory.loupes[0].GetComponent<GUI_Texture_Animation>().statePointer);
		GameHost.Wait(3.5f);
		Assert.Equal(1.5f, inventory.loupes[0].transform.position.x);
		// in the wide hall a hotspot with a child but no Helper gets its loupe over it, not at the edge
		GameHost.Click("Door");
		GameHost.Wait(3);
		new GameObject("Lid").transform.parent = GameHost.Find("Box").transform;
		GameHost.Console("setLoupes()");
		// Every loupe in use must have moved off x 0.
		Assert.All(inventory.loupes.Take(inventory.loupeCounter), l => Assert.NotEqual(0, l.transform.position.x));
	}

	[Fact]
	public void EscapeOpensAndClosesTheGameMenuAndQuitsInTheMainMenu()
	{
		Play.NewGame();
		GameHost.Click("BtnLoupe");
		GameHost.Click("Drawer", 1);
		Assert.Equal("Eine alte Schublade.", Play.Line("text"));
		GameHost.Wait(2);
		GameHost.Key("Escape");
		Assert.Contains("PanelInGameLoadSave", Play.Line("panels"));
		// The in-game menu stops time almost completely; closing it restores full speed and the
		// menu button.
		Assert.True(Time.timeScale < 0.001f);
		GameHost.Key("Escape");
		Assert.DoesNotContain("PanelInGameLoadSave", Play.Line("panels"));
		Assert.Equal(1, Time.timeScale);
		Assert.True(GameObject.Find("BtnMenu"));
		Assert.DoesNotContain("PauseButton", Play.Line("buttons"));
		GameHost.Click("Drawer", 1);
		// Looking still works after the menu is closed, so no input block is left behind.
		Assert.Equal("Eine alte Schublade.", Play.Line("text"));
		GameHost.Wait(2);
		GameHost.Click("Door");
		GameHost.Wait(3);
		Assert.Equal("Room2", Application.loadedLevelName);
		GameHost.Key("Escape");
		GameHost.Click("BtnToMainMenu");
		GameHost.Click("BtnMenuNoSave");
		GameHost.Wait(2);
		GameHost.Key("Escape");
		// In the main menu, Escape asks the engine to quit.
		Assert.True(Engine.quitRequested);
	}

	[Fact]
	public void QuitAsksFirstAndAutosaves()
	{
		Play.NewGame();
		Play.TakeKey();
		GameHost.Key("Escape");
		GameHost.Click("BtnQuitGame");
		Assert.Contains("QuitRequester", Play.Line("panels"));
		GameHost.Click("BtnQuitNo");
		// No keeps the game running, and the menu requester's Cancel keeps Room1.
		Assert.False(Engine.quitRequested);
		GameHost.Click("BtnToMainMenu");
		GameHost.Click("BtnMenuCancel");
		Assert.DoesNotContain("MenuRequester", Play.Line("panels"));
		Assert.Equal("Room1", Application.loadedLevelName);
		GameHost.Click("BtnQuitGame");
		GameHost.Click("BtnQuitYes");
		Assert.True(Engine.quitRequested);
		// Quitting autosaves; field 8 of the bar-separated string is expected to hold the key's
		// row.
		Assert.Equal(Play.Row("key").ToString(), PlayerPrefs.GetString("autoSave").Split('|')[8]);
	}

	[Fact]
	public void BackToTheMenuSavingFirst()
	{
		Play.NewGame();
		GameHost.Key("Escape");
		GameHost.Click("BtnToMainMenu");
		GameHost.Click("BtnMenuSave");
		// Save first marks the wish to go to the menu, and the menu loads once the save is
		// confirmed.
		Assert.True(Data.wantsToMenu);
		GameHost.Click(Engine.Objects().First(o => o.name.EndsWith("_Save") && o.activeInHierarchy).name);
		GameHost.Click("BtnSaveYes");
		// the game is on its way to the menu: space pauses no cutscene there
		GameHost.Key("space");
		GameHost.Wait(3);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1, Data.aSaveGames.length);
		Play.NoErrors();
	}

	[Fact]
	public void PausingTheAppAutosavesOrPausesTheVideo()
	{
		Play.NewGame();
		Play.TakeKey();
		// The autosave is removed so the pause must write a new one that holds the key.
		PlayerPrefs.DeleteKey("autoSave");
		Engine.ApplicationPause(true);
		Assert.Equal(Play.Row("key").ToString(), PlayerPrefs.GetString("autoSave").Split('|')[8]);
		GameHost.Click("Door");
		GameHost.Wait(3);
		GameHost.Click("TV");
		GameHost.Wait(1.5f);
		// During a video the pause also pauses the video.
		Engine.ApplicationPause(true);
		Assert.Equal("intro (paused)", Play.Line("video"));
	}

	[Fact]
	public void DiaryOpensWithTheNewEntryAndEscapeClosesIt()
	{
		Play.NewGame();
		GameHost.Click("Drawer");
		GameHost.Wait(3);
		// Taking the key opens the diary on its entry, page 1 of 1.
		Assert.Equal("Ich habe einen Schlüssel gefunden. 1/1", Play.Line("diary"));
		Assert.Contains("PanelDiary", Play.Line("panels"));
		GameHost.Key("Escape");
		Assert.DoesNotContain("PanelDiary", Play.Line("panels"));
		Assert.True(Data.MGS.playMode);
	}

	[Fact]
	public void SafeMinigameOpensWhenSolvedAndTheTimerRuns()
	{
		Play.NewGame();
		GameHost.Click("Door");
		GameHost.Wait(3);
		GameHost.Click("Safe");
		GameHost.Wait(3);
		Assert.Equal("SafeCloseUp", Application.loadedLevelName);
		// The close-up starts one timer.
		Assert.Equal(1, Data.timer.length);
		GameHost.Click("Dial0");
		GameHost.Click("Dial1");
		Assert.Equal("false", Data.aObj[Play.Row("safeOpen"), 3]);
		// The combination is dial 0, then dial 1 twice; the safe opens only on the third click.
		GameHost.Click("Dial1");
		Assert.Equal("true", Data.aObj[Play.Row("safeOpen"), 3]);
		Assert.Equal("Der Tresor ist offen!", Play.Line("text"));
		GameHost.Wait(3);
		Assert.Equal("Room2", Application.loadedLevelName);
		GameHost.Wait(28);
		// Back in Room2, 28 more seconds let the timer run out and clear the text.
		Assert.Equal(0, Data.timer.length);
		Assert.Equal("", Play.Line("text"));
		Play.NoErrors();
	}

	[Fact]
	public void StarAndCoinMinigamesAreSolvedByJoiningAndPlacing()
	{
		Play.NewGame();
		GameHost.Click("Picture");
		GameHost.Wait(3);
		Assert.Equal("StarMapCloseUp", Application.loadedLevelName);
		// This order of stars leaves the task unsolved; the next order solves it.
		foreach (string star in new[] { "Star0", "Star2", "Star0", "Star1" }) GameHost.Click(star);
		Assert.Equal("false", Data.aObj[Play.Row("siriusDone"), 3]);
		foreach (string star in new[] { "Star2", "Star0", "Star1", "Star2" }) GameHost.Click(star);
		Assert.Equal("true", Data.aObj[Play.Row("siriusDone"), 3]);
		// Coin 0 in slot 0 and coin 1 in slot 1 is wrong; crossed over, it is right.
		foreach (string coin in new[] { "Coin0", "Slot0", "Coin1", "Slot1" }) GameHost.Click(coin);
		Assert.Equal("false", Data.aObj[Play.Row("coinsDone"), 3]);
		foreach (string coin in new[] { "Coin0", "Slot1", "Coin1", "Slot0" }) GameHost.Click(coin);
		Assert.Equal("true", Data.aObj[Play.Row("coinsDone"), 3]);
		// Back2 leaves the close-up for Room1.
		GameHost.Click("Back2");
		GameHost.Wait(1);
		Assert.Equal("Room1", Application.loadedLevelName);
		Play.NoErrors();
	}

	[Fact]
	public void CinemaUnlocksPlaysAndReturnsToTheCinema()
	{
		Play.NewGame();
		Play.TakeKey();
		GameHost.Click("Door");
		GameHost.Wait(3);
		// Opening the box with the key unlocks a cinema entry that is used later in the main menu.
		GameHost.Click("!" + Play.Row("key"));
		GameHost.Click("Box");
		GameHost.Wait(2);
		GameHost.Key("Escape");
		GameHost.Click("BtnToMainMenu");
		GameHost.Click("BtnMenuNoSave");
		GameHost.Wait(2);
		GameHost.Click("BtnCinema");
		Assert.Contains("PanelCinema", Play.Line("panels"));
		// Cinema entries are objects named by their row number.
		GameHost.Click(Play.Row("cinemaIntro").ToString());
		GameHost.Wait(1);
		Assert.Equal("intro", Play.Line("video"));
		GameHost.Wait(2);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// When the video ends, the cinema panel is shown again in the main menu.
		Assert.Contains("PanelCinema", Play.Line("panels"));
		Play.NoErrors();
	}

	[Fact]
	public void PortalRunsItsRow()
	{
		Play.Start();
		// The portal is an object named by its row; clicking it runs that row, which leads to
		// Room2.
		GameHost.Click(Play.Row("portal").ToString());
		GameHost.Wait(2);
		Assert.Equal("Room2", Application.loadedLevelName);
	}

	[Fact]
	public void RatingAsksOnTheDeviceAndAnAnswerEndsTheQuestion()
	{
		Play.NewGame(RuntimePlatform.IPhonePlayer);
		GameHost.Console("rating()");
		// On iPhone the request is written to the output; REMIND is accepted and keeps the
		// question for later.
		Assert.Contains("[Bewerten sie uns!]", Play.Output.ToString());
		Assert.True(GameHost.Answer("REMIND"));
		Assert.True(Data.askRating);
		GameHost.Console("rating()");
		GameHost.Answer("RATED");
		// RATED ends the question and stores 0, so the third call opens no popup.
		Assert.False(Data.askRating);
		Assert.Equal(0, PlayerPrefs.GetInt("askRating", 1));
		GameHost.Console("rating()");
		Assert.Null(RateUsPopUp.Open);
	}

	[Fact]
	public void AndroidRatingUsesTheAndroidPopup()
	{
		Play.NewGame(RuntimePlatform.Android);
		GameHost.Console("rating()");
		// On Android the popup is the Android kind, and DECLINED ends the question too.
		Assert.IsType<AndroidRateUsPopUp>(RateUsPopUp.Open);
		GameHost.Answer("DECLINED");
		Assert.False(Data.askRating);
	}

	[Fact]
	public void TouchShowsTheButtonsThenLooks()
	{
		Play.Start(null, RuntimePlatform.IPhonePlayer, false);
		// The notice was left open, so it is touched away here.
		GameHost.Touch("BtnNoLanguageOk");
		GameHost.Touch("BtnStart");
		GameHost.Wait(2);
		GameHost.Touch("Drawer");
		// A touch on a hotspot shows the touch buttons instead of acting; button 3 on the right
		// then looks.
		Assert.True(Data.MGS.touchButtonsSet);
		GameHost.Touch("RightTouchClickButton3");
		Assert.Equal("Eine alte Schublade.", Play.Line("text"));
		GameHost.Wait(2);
		GameHost.Console("addInv(" + Play.Row("key") + ",false)");
		GameHost.Touch("!" + Play.Row("key"));
		// A tap on an icon looks at the item without putting it on the mouse.
		Assert.Equal(-1, Data.curIndexOnMouse);
		Assert.Equal("Ein kleiner Messingschlüssel.", Play.Line("text"));
		GameHost.Wait(2);
		GameHost.Touch("Door");
		// Two taps on the door leave the room.
		GameHost.Touch("Door");
		GameHost.Wait(3);
		// Dragging the icon onto the box runs the combination on touch screens.
		GameHost.Drag("!" + Play.Row("key"), "Box");
		Assert.Equal("Die Kiste ist offen!", Play.Line("text"));
		Assert.DoesNotContain("Schlüssel", Play.Line("inventory"));
	}

	[Fact]
	public void InventoryBarButtonsRevealOpenAndCloseOnATouchScreen()
	{
		Play.Start(null, RuntimePlatform.IPhonePlayer, false);
		GameHost.Touch("BtnNoLanguageOk");
		GameHost.Touch("BtnStart");
		GameHost.Wait(2);
		GameHost.Touch("BtnLoupe");
		// The loupe button marks the four Room1 hotspots.
		Assert.Equal(4, GameObject.Find("PanelInventory").GetComponent<Inventory>().loupeCounter);
		Assert.NotEqual("", Play.Line("loupes"));
		GameHost.Touch("BtnMenu");
		Assert.Contains("PanelInGameLoadSave", Play.Line("panels"));
		GameHost.Touch("BtnResume");
		Assert.DoesNotContain("PanelInGameLoadSave", Play.Line("panels"));
		Assert.True(Data.MGS.playMode);
		// The console adds diary entry 30 so the diary has a page to show.
		GameHost.Console("addDiary(30)");
		GameHost.Touch("BtnDiary");
		Assert.Equal("Ich habe einen Schlüssel gefunden. 1/1", Play.Line("diary"));
		GameHost.Touch("BtnCloseDiary");
		Assert.DoesNotContain("PanelDiary", Play.Line("panels"));
		Assert.True(Data.MGS.playMode);
		// The player is still at the start, so the touches on the bar did not make the player
		// walk.
		Assert.Equal("-4.0, -2.0", Play.Line("player"));
		Play.NoErrors();
	}

	[Fact]
	public void WideScreenPlaysWithTheSideLayout()
	{
		Play.Start(null, RuntimePlatform.IPhonePlayer, false, 1136, 640);
		Assert.Equal(TouchLayouts.CenterSideButtons, Data.touchLayout);
		// The side plane fills the width beyond a 4:3 area: 1136 − 640 × 4/3 ≈ 282.7, checked to
		// one decimal place.
		Assert.Equal(1136 - 640 * 4 / 3f, GameObject.Find("PlaneLeft").transform.localScale.x, 1);
		GameHost.Touch("BtnNoLanguageOk");
		GameHost.Touch("BtnStart");
		GameHost.Wait(2);
		GameHost.Touch("Drawer");
		// In this layout the look and use buttons are number 2 on each side.
		GameHost.Touch("RightTouchClickButton2");
		Assert.Equal("Eine alte Schublade.", Play.Line("text"));
		GameHost.Wait(2);
		GameHost.Touch("Drawer");
		GameHost.Touch("LeftTouchClickButton2");
		GameHost.Wait(3);
		GameHost.Touch("BtnCloseDiary");
		Assert.Contains("Schlüssel", Play.Line("inventory"));
		// In this layout the menu button sits on the side.
		GameHost.Touch("SideBtnMenu");
		Assert.Contains("PanelInGameLoadSave", Play.Line("panels"));
		Play.NoErrors();
	}

	[Fact]
	public void UpsightHearsTheAppOpenAndTheScenesRequest()
	{
		Play.NewGame();
		GameHost.Click("Door");
		GameHost.Wait(3);
		// After startup and entering Room2, the list must hold the init, app-open and content
		// request calls.
		Assert.Contains("init token", Upsight.Calls);
		Assert.Contains("requestAppOpen", Upsight.Calls);
		Assert.Contains("sendContentRequest hall_promo", Upsight.Calls);
	}
}
