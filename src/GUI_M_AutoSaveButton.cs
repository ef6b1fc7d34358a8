/*
 * Menu button that resumes play from the autosave, and deactivates itself at start when
 * Data.autoSave is null or empty. Update maps the first touch onto the mouse callbacks by
 * hit-testing the GUITexture; a touch that ends while over is set triggers OnMouseUp. OnMouseUp
 * acts only when over and Data.sync are both true. It leaves the menu, unblocks player input,
 * restores time scale 1 and then loads the autosave through MainGameScript.
 */
using UnityEngine;

[System.Serializable]
public class GUI_M_AutoSaveButton : MonoBehaviour
{
	public bool over;
	public bool touchBeganHere;
	
	public MainGameScript MGS;
	
	public GUI_Button_Feedback highlighting;
	
	public Touch touch;
	
	
	public virtual void Start () 
	{
		if(gameObject.GetComponent(typeof(GUI_Button_Feedback)))	
			highlighting = (GUI_Button_Feedback)gameObject.GetComponent(typeof(GUI_Button_Feedback));	
		
		// Requires a scene object named "Main" carrying MainGameScript.
		MGS = (MainGameScript)GameObject.Find("Main").GetComponent(typeof(MainGameScript));
		
		// Once deactivated, neither Update nor the mouse callbacks run, so the button cannot be
		// clicked.
		if(Data.autoSave == null || Data.autoSave == string.Empty) {
			gameObject.SetActive(false);
		}
	}
	
	public virtual void Update () 
	{
		if(Input.touchCount > 0) {
			touch = Input.touches[0];
			
			// Keeps over set every frame while a touch is held on the button.
			if(over == true) 
				OnMouseOver();
		
			if(
				touch.phase == TouchPhase.Began
				&& gameObject.guiTexture.HitTest(touch.position)
			) {
				over = true;
				touchBeganHere = true;
				OnMouseEnter();
			}
		
			if(
				over == true
				&& touch.phase == TouchPhase.Ended
				
			) {
				// OnMouseUp runs before over is cleared, because it only acts while over is true.
				touchBeganHere = false;
				OnMouseUp();
				over = false;
				OnMouseExit();
			}
		
			// Dragging off the texture cancels the press, and dragging back on restores over.
			if(over == true) {
				if(
					touch.phase == TouchPhase.Moved
					&& gameObject.guiTexture.HitTest(touch.position) == false
				) {
					over = false;
					touchBeganHere = false;
					OnMouseExit();
				}
			} else {
				if(
					touch.phase == TouchPhase.Moved
					&& gameObject.guiTexture.HitTest(touch.position) == true
				) {
					over = true;
					OnMouseOver();
				}
			}
		}
	}
	
	public virtual void OnMouseOver()
	{
		over = true;
	}

	public virtual void OnMouseEnter()
	{
	}
	
	public virtual void OnMouseDown()
	{
	}
	
	public virtual void OnMouseExit()
	{
		over = false;
	}
	
	public virtual void OnMouseUp()
	{
		if(Input.touchCount > 0) {
			Touch touch = Input.touches[0];
		}
		
		// Data.sync must be true as well, otherwise the click does nothing.
		if(over == true && Data.sync == true) {
			if(highlighting) {
				highlighting.Click();
				
				if(highlighting.clickSound)
					MGS.interpreter.PlaySound(highlighting.clickSound);
			}
			// Puts the game state back into play before loading, so the loaded save starts with
			// input enabled and time running.
			Data.menu = false;
			MGS.TooltipTopAlwaysVisible = true;
			MGS.BlockPlayerInput(false);
			MGS.playMode = true;
			Data.setPlayerPosition = true;
			Time.timeScale = 1;
			Data.clickRecognized = true;
			MGS.LoadAutoSave();
		}
	}
	
	public virtual void Main ()
	{
	}
}
