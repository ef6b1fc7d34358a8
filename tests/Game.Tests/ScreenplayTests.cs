/*
 * Each test starts a fresh game with Play.NewGame, feeds screenplay commands joined by '#' to
 * Play.Run, and then checks the shared game state: the object table Data.aObj, on-screen lines
 * read through Play.Line, scene objects and player preferences. GameHost.Wait and GameHost.Step
 * advance game time between commands, so a test can see the state right after a command and again
 * once a waiting command has finished. Object rows are looked up by name with Play.Row and spliced
 * into the command text as numbers.
 */
using Player;
using UnityEngine;
using Xunit;

// The screenplay's commands and the rules the game rests on, run through the developer console.
public class ScreenplayTests
{
	/// <summary>
	/// Reads column 3 of the named row, which the tests treat as a variable's current value, e.g.
	/// "false" for drawerOpened after a new game.
	/// </summary>
	static string Var(string name) { return Data.aObj[Play.Row(name), 3]; }

	[Fact]
	public void TextShowsTheTextWithThatId()
	{
		Play.NewGame();
		Play.Run("text(18)");
		Assert.Equal("Der Professor sieht müde aus.", Play.Line("text"));
	}

	[Fact]
	public void RestartReadsTheScreenplayAgainWithAnEmptyInventory()
	{
		Play.NewGame();
		Play.TakeKey();
		// restart takes a row number, here the row of Room1, which is the level loaded once the
		// two-second wait is over.
		Play.Run("restart(" + Play.Row("Room1") + ")");
		GameHost.Wait(2);
		Assert.Equal("Room1", Application.loadedLevelName);
		Assert.Equal("false", Var("drawerOpened"));
		Assert.Equal("", Play.Line("inventory"));
		Assert.False(Data.MGS.blockInput);
		Play.NoErrors();
	}

	[Fact]
	public void AutoSaveLetsTheScriptGoOn()
	{
		Play.NewGame();
		int drawer = Play.Row("drawerOpened");
		// The set after autoSave runs only later: the panel is checked while it is still shown,
		// and the value is checked after a second, when the panel is gone.
		Play.Run("autoSave()#set(" + drawer + ",saved)");
		Assert.True(GameObject.Find("AutoSavePanel"));
		GameHost.Wait(1);
		Assert.Equal("saved", Var("drawerOpened"));
		Assert.False(GameObject.Find("AutoSavePanel"));
		Play.Run("deleteAutoSave()");
		Assert.Equal("", Data.autoSave);
		Assert.False(PlayerPrefs.HasKey("autoSave"));
	}

	[Fact]
	public void SetCountsAndSetFlagChangesTheRules()
	{
		Play.NewGame();
		int v = Play.Row("drawerOpened");
		// Traced: 3, then +2 gives 5, then -1 gives 4 in column 3; with the third argument 7 the
		// same steps write column 7: 5, +10 gives 15, -1 gives 14. A leading sign adds to the
		// stored number, no sign replaces it.
		Play.Run("set(" + v + ",3)#set(" + v + ",+2)#set(" + v + ",-1)#set(" + v + ",5,7)#set(" + v + ",+10,7)#set(" + v + ",-1,7)");
		Assert.Equal("4", Var("drawerOpened"));
		Assert.Equal("14", Data.aObj[v, 7]);
		int box = Play.Row("Box"), key = Play.Row("key");
		// The three flag names end up as numbers in columns 8, 9 and 10 of the Box row.
		Play.Run("setFlag(" + box + ",Interact,Nothing)#setFlag(" + box + ",Walk,WalkNever)#setFlag(" + box + ",Special,OnMouseCombi)");
		Assert.Equal(new[] { "3", "3", "1" }, new[] { Data.aObj[box, 8], Data.aObj[box, 9], Data.aObj[box, 10] });
		// With x as the flag and another object's row, setFlag writes its last argument into the
		// combination row BoxKey; "locked" makes checkForKombination refuse the pair and "true"
		// allows it.
		Play.Run("setFlag(" + box + ",x," + key + ",locked)");
		Assert.Equal("locked", Data.aObj[Play.Row("BoxKey"), 3]);
		Assert.False(Data.MGS.checkForKombination(Play.Row("BoxKey"), box));
		Play.Run("setFlag(" + box + ",x," + key + ",true)");
		Assert.True(Data.MGS.checkForKombination(Play.Row("BoxKey"), box));
	}

	[Fact]
	public void CombinationRowsFollowTheirObject()
	{
		Play.NewGame();
		int box = Play.Row("Box"), key = Play.Row("key"), note = Play.Row("note");
		// Argument order matters: (box, key) finds BoxKey and (key, note) finds KeyNote, but
		// (note, key) and (box, note) return -1, as does -1 for the second object.
		Assert.Equal(Play.Row("BoxKey"), Data.GetObjKombi(box, key, ObjTypes.SceneKombination));
		Assert.Equal(-1, Data.GetObjKombi(box, note, ObjTypes.SceneKombination));
		Assert.Equal(Play.Row("KeyNote"), Data.GetObjKombi(key, note, ObjTypes.InvKombination));
		Assert.Equal(-1, Data.GetObjKombi(note, key, ObjTypes.InvKombination));
		Assert.Equal(-1, Data.GetObjKombi(box, -1, ObjTypes.SceneKombination));
	}

	[Fact]
	public void TimersRunTheirRowAndSurviveASave()
	{
		Play.NewGame();
		Play.Run("startTimer(" + Play.Row("timerSafe") + ",1)");
		Data.SaveFromSlot(0);
		// The save text holds the running timer as '#', its row, '$' and a remaining time
		// beginning with 0.9.
		Assert.Contains("#" + Play.Row("timerSafe") + "$0.9", (string)Data.aSaveGames[0]);
		GameHost.Wait(1.5f);
		Assert.Equal("Die Zeit ist um!", Play.Line("text"));
		// Once the timer has fired its list is empty; loading slot 0 brings back the one timer
		// that was running when the slot was saved.
		Assert.Equal(0, Data.timer.length);
		GameHost.Wait(2);
		Data.MGS.LoadFromSlot(0);
		Assert.Equal(1, Data.timer.length);
	}

	[Fact]
	public void GoToWaitsForTheArrivalAndLookToTurns()
	{
		Play.NewGame();
		int v = Play.Row("drawerOpened"), professor = Play.Row("Professor");
		// goTo holds the script: the set has not run right after Run, and only after two seconds,
		// with the professor at x 1004, does the value read "arrived".
		Play.Run("goTo(" + professor + ",p2,false,false)#set(" + v + ",arrived)");
		Assert.Equal("false", Var("drawerOpened"));
		GameHost.Wait(2);
		Assert.Equal("arrived", Var("drawerOpened"));
		Assert.Equal(1004, GameObject.Find(professor.ToString()).transform.position.x, 2);
		Play.Run("lookTo(player," + professor + ")");
		// lookTo turns the player toward the professor, a y angle of 76 degrees at zero decimals.
		Assert.Equal(76, Data.MGS.Player.transform.eulerAngles.y, 0);
		// With movement blocked, a click on the walk mesh leaves the player where she stood, at
		// -4.0, -2.0.
		Play.Run("blockMovement(true)");
		GameHost.Click("WalkMesh");
		GameHost.Wait(1);
		Assert.Equal("-4.0, -2.0", Play.Line("player"));
		// the player walks with her navigation agent: the script waits while the path is computed
		Play.Run("goTo(player,p2,false,false)#set(" + v + ",walked)");
		Assert.Equal("arrived", Var("drawerOpened"));
		GameHost.Wait(2);
		Assert.Equal("walked", Var("drawerOpened"));
		// a figure that is not in the scene: nothing is blocked, the script goes on
		Play.Run("goTo(Ghost,p1,false,false)#set(" + v + ",goesOn)");
		Assert.Equal("goesOn", Var("drawerOpened"));
		Assert.False(Data.MGS.blockInput);
	}

	[Fact]
	public void BlendFadesWithItsTextThenGoesOn()
	{
		Play.NewGame();
		Play.Run("blend(1,Am Abend)");
		Assert.Equal("Am Abend", Play.Line("blend"));
		// blend shows its text and makes the fade plane visible; after 1.5 seconds the text is
		// empty and input is free again.
		Assert.True(GameObject.Find("SceneFadePlane").GetComponent<SceneFadeScript>().visible);
		GameHost.Wait(1.5f);
		Assert.Equal("", Play.Line("blend"));
		Assert.False(Data.MGS.blockInput);
	}

	[Fact]
	public void AnimationsPlayThenFallBackToIdle()
	{
		Play.NewGame();
		Play.Run("playAni(player,talkEnd)");
		Animation a = Data.MGS.Player.animation;
		Assert.True(a.IsPlaying("talkEnd"));
		// After 1.2 seconds talkEnd is over and the idle animation plays.
		GameHost.Wait(1.2f);
		Assert.True(a.IsPlaying("idle"));
	}

	[Fact]
	public void CheckDialogOptionsCountsTheOpenOnes()
	{
		Play.NewGame();
		int v = Play.Row("drawerOpened");
		// The count of open options is written into the given variable: 2 at first, 1 once the
		// optFather row is set to false.
		Play.Run("checkDialogOptions(" + Play.Row("optFather") + "," + v + ")");
		Assert.Equal("2", Var("drawerOpened"));
		Play.Run("set(" + Play.Row("optFather") + ",false)#checkDialogOptions(" + Play.Row("optFather") + "," + v + ")");
		Assert.Equal("1", Var("drawerOpened"));
	}

	[Fact]
	public void GameFinishedResetsTheScreenplayAtTheMenu()
	{
		Play.NewGame();
		Play.TakeKey();
		Play.Run("setProgress(3)#gameFinished()");
		// setProgress(3) together with gameFinished stores "1" at index 3 of the progress string.
		Assert.Equal("1", PlayerPrefs.GetString("progress").Substring(3, 1));
		Data.MGS.GoToMainMenu();
		GameHost.Wait(2);
		// Going to the main menu resets the screenplay values and clears wantsToMenu.
		Assert.Equal("false", Var("drawerOpened"));
		Assert.False(Data.wantsToMenu);
	}

	[Fact]
	public void CloseupCameraModeUsesWithoutWalking()
	{
		Play.NewGame();
		Play.Run("setCamMove(closeup)");
		// In closeup mode a click on the door does not move the player from -4.0, -2.0.
		GameHost.Click("Door");
		GameHost.Step(3);
		Assert.Equal("-4.0, -2.0", Play.Line("player"));
		Play.Run("closeupBack()");
		Assert.Equal(1, Data.camMove);
	}

	[Fact]
	public void IfElseEndifTakeOneBranchAndBreakStops()
	{
		Play.NewGame();
		int v = Play.Row("drawerOpened"), s = Play.Row("safeOpen");
		// With drawerOpened "false" the else branch runs; the set after endif runs either way, so
		// the next if compares "1" with 1 and takes its first branch.
		Play.Run("if(" + v + ")#set(" + s + ",yes)#else#set(" + s + ",no)#endif#set(" + v + ",1)");
		Assert.Equal("no", Var("safeOpen"));
		Assert.Equal("1", Var("drawerOpened"));
		Play.Run("if(" + v + "==1)#set(" + s + ",one)#else#set(" + s + ",other)#endif");
		Assert.Equal("one", Var("safeOpen"));
		// wait(50) holds the following set until some time later; it has run after 0.7 seconds.
		Play.Run("wait(50)#set(" + s + ",waited)");
		Assert.Equal("one", Var("safeOpen"));
		GameHost.Wait(0.7f);
		Assert.Equal("waited", Var("safeOpen"));
		// break stops the script, so the set after it never runs.
		Play.Run("break()#set(" + s + ",after)");
		Assert.Equal("waited", Var("safeOpen"));
	}

	[Fact]
	public void InventoryCommandsAddRemoveReplaceAndClear()
	{
		Play.NewGame();
		int key = Play.Row("key"), note = Play.Row("note");
		Play.Run("addInv(" + key + ",false)#addInv(" + note + ",false)");
		// Inventory entries read '!', row, a space and the name, joined by ", ".
		Assert.Equal("!" + key + " Schlüssel, !" + note + " Zettel", Play.Line("inventory"));
		Play.Run("subInv(" + key + ")");
		Assert.Equal("false", Var("key"));
		Play.Run("switchInv(" + note + ",1)");
		Assert.Equal("", Play.Line("inventory"));
		// clearInv empties the inventory, so only the key added after it is listed.
		Play.Run("clearInv()#addInv(" + key + ",false)");
		Assert.Equal("!" + key + " Schlüssel", Play.Line("inventory"));
	}

	[Fact]
	public void SpeechPlaysTheVoiceAndAnimatesTheSpeaker()
	{
		Play.NewGame();
		// text(15) plays the voice on the Interpreter's audio source and the speaker's talk
		// animation; after 1.2 seconds the animation has stopped and the subtitle is empty.
		Play.Run("text(15)");
		Interpreter interpreter = GameObject.Find("PanelInventory").GetComponent<Interpreter>();
		Assert.True(interpreter.aSource.isPlaying);
		Assert.True(Data.MGS.Player.animation.IsPlaying("talk"));
		Assert.Equal("Nina", Play.Line("speaker"));
		GameHost.Wait(1.2f);
		Assert.False(Data.MGS.Player.animation.IsPlaying("talk"));
		Assert.Equal("", Play.Line("text"));
		// a speaker who is not in the speaker table: the subtitle shows all the same
		Play.Run("text(Wer da?|fremder/hallo|s)");
		Assert.Equal("Wer da?", Play.Line("text"));
		Play.NoErrors();
	}

	[Fact]
	public void DiaryCommandsFillOrderAndClearThePages()
	{
		Play.NewGame();
		MenuDiaryPanel diary = GameObject.Find("PanelDiary").GetComponent<MenuDiaryPanel>();
		// insertInDiary at position 0 puts page 48 before 30 and 43; Save writes the diary pages,
		// '/', then the help pages.
		Play.Run("addDiary(30)#addDiary(43,0,false)#insertInDiary(48,0,0,false)#initHelpPages(12,13)");
		Assert.Equal("48,30,43/12,13", diary.Save());
		// clearDiary with pointer and 30 removes only page 30, and clearGameHelp empties the part
		// after '/'.
		Play.Run("clearDiary(pointer,30)#clearGameHelp()");
		Assert.Equal("48,43/", diary.Save());
		Play.Run("openDiary(0,false)");
		Assert.Equal("Zettel 2/2", Play.Line("diary"));
		GameHost.Key("Escape");
		Play.Run("clearDiary()");
		Assert.Equal("/", diary.Save());
	}

	[Fact]
	public void ObjectVideosPlayAndRewind()
	{
		Play.NewGame();
		GameHost.Click("Door");
		GameHost.Wait(3);
		MMT.MobileMovieTexture tv = GameHost.Find("TV").GetComponent<MMT.MobileMovieTexture>();
		Assert.True(tv.isPlaying);
		Play.Run("stopTextureVideo(" + Play.Row("TV") + ")");
		Assert.InRange(tv.playPosition, 2, 2.2);
	}

	[Fact]
	public void SetPlayerReplacesThePlayersModel()
	{
		Play.NewGame();
		GameObject before = Data.MGS.Player;
		Play.Run("setPlayer(0)");
		Assert.NotSame(before, Data.MGS.Player);
		Assert.Equal("Nina", Data.MGS.Player.name);
		// The old player object is destroyed, so Unity's bool test on it is false.
		Assert.False(before);
	}

	[Fact]
	public void TextureAnimationsPlayToTheirEndAndJumpToAFrame()
	{
		Play.NewGame();
		int drawer = Play.Row("Drawer"), v = Play.Row("drawerOpened");
		TexturePageAnimation pages = GameHost.Find("Drawer").GetComponent<TexturePageAnimation>();
		// "last" jumps to the final frame, a texture offset of 0.75; playTextureAni holds the
		// script until the animation ends, when the active frame is back at 0.
		Play.Run("setTexturePageFrame(" + drawer + ",last)");
		Assert.Equal(0.75f, GameHost.Find("Drawer").renderer.material.mainTextureOffset.x, 3);
		Play.Run("playTextureAni(" + drawer + ",false)#set(" + v + ",opened)");
		Assert.Equal("false", Var("drawerOpened"));
		GameHost.Wait(0.5f);
		Assert.Equal("opened", Var("drawerOpened"));
		Assert.Equal(0, pages.activeFrame);
	}
}
