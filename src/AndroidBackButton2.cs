/*
 * Back switches between gameplay and the in-game menu, and on the menu scene it quits. The open
 * and close branches mirror each other: menu, playMode, player input blocking, tooltip visibility
 * and time scale flip together. The close-up button's active state is saved when the menu opens
 * and restored when it closes.
 */
using UnityEngine;

[System.Serializable]
public class AndroidBackButton2 : MonoBehaviour
{
	public virtual  void  Start (){
	}
	
	public virtual  void  Update (){
		if (Input.GetKeyUp (KeyCode.Escape)) Back ();
	}
	
	//Zurück-Taste: im Spiel öffnet oder schließt sie das Spielmenü (auch über MenuButton), im Hauptmenü beendet sie das Spiel
	public virtual  void  Back (){
			if (Data.currentSceneIndex == Data.menuScene) {
				Application.Quit ();
				print ("HIER KÖNNTE IHR TEXT STEHEN");			    // if on menu scene exit application
			} else if (Data.menu && !Data.blockMenuInput && Data.sync) {
				Data.clickRecognized = true;
				Data.menu = false;
				
				Data.MGS.TooltipTopAlwaysVisible = true;
				Data.MGS.showTooltip ();
				
				((MenuLoadSavePanel)GameObject.Find ("PanelInGameLoadSave").GetComponent (typeof(MenuLoadSavePanel))).Hide ();
				((MenuDiaryPanel)GameObject.Find ("PanelDiary").GetComponent (typeof(MenuDiaryPanel))).Hide ();
				((MenuOptionsPanel)GameObject.Find ("PanelOptions").GetComponent (typeof(MenuOptionsPanel))).Hide ();
				((MenuOptionsPanel)GameObject.Find ("PanelOptionsGUI").GetComponent (typeof(MenuOptionsPanel))).Hide ();
				Data.MGS.BlockPlayerInput (false);
				
				Data.wantsToMenu = false;
				Data.MGS.playMode = true;
				Data.MGS.ResetPanelText ();
				
				//Reset Time
				Time.timeScale = 1.0f;
				
				Data.clickRecognized = true;
				
				// The button is only reactivated if it was active when the menu opened, as
				// recorded in closeUpButtonActive.
				if (Data.closeUpButton != null && Data.closeUpButtonActive)
					Data.closeUpButton.gameObject.SetActive (true);
				
			} else if (!Data.MGS.sceneFadePlane.animation.isPlaying && Data.sync)
				if (!Data.MGS.blockInput && Data.MGS.playMode && !Data.MGS.inDialogState && Data.interpreterWork) {
				Data.MGS.HideInterfaceFull ();
				Data.clickRecognized = true;
				Data.menu = true;
				
				Data.MGS.TooltipTopAlwaysVisible = false;
				Data.MGS.hideTooltip ();
				
				((MenuLoadSavePanel)GameObject.Find ("PanelInGameLoadSave").GetComponent (typeof(MenuLoadSavePanel))).Show ();
				((MenuOptionsPanel)GameObject.Find ("PanelOptions").GetComponent (typeof(MenuOptionsPanel))).Hide ();
				
				Data.MGS.touchFeedbackState = 0;
				
				Data.MGS.BlockPlayerInput (true);
				
				Data.MGS.playMode = false;
				
				Time.timeScale = 0.00000000001f ;     //stop game
				
				Data.MGS.ResetGUIMouseOver ();
				
				// Record whether the close-up button was visible so the close branch can restore
				// it, then hide it while the menu shows.
				if (Data.closeUpButton != null) {
					Data.closeUpButtonActive = Data.closeUpButton.gameObject.activeSelf;
					Data.closeUpButton.gameObject.SetActive (false);
				}
			}
	}
	public virtual  void  Main (){}
}
