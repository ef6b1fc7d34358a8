/*
 * Back button for the menu's sub-panels. On a click it hides the cinema, credits, options and
 * load/save panels, reactivates the main button group, hides itself and saves the game properties.
 * If the language button flagged a speech language that is not downloaded, it instead shows the
 * requester and black plane and leaves the panels open. Update maps touch onto the mouse callbacks
 * as the other menu buttons do.
 */
using UnityEngine;

[System.Serializable]
public class GUI_M_BackButton : MonoBehaviour
{
	public bool over;
	public bool touchBeganHere;
	
	public MainGameScript MGS;
	
	/// <summary>
	/// Main button group re-shown on the way back.
	/// </summary>
	public GameObject buttons;
	public GameObject backButton;
	/// <summary>
	/// Requester and blackPlane are shown together when the chosen language is not downloaded.
	/// </summary>
	public GameObject requester;
	public GameObject blackPlane;
	
	public GUI_Button_Feedback highlighting;
	
	
	public virtual void Start () 
	{
		MGS = (MainGameScript)GameObject.Find("Main").GetComponent(typeof(MainGameScript));
	
		if(gameObject.GetComponent(typeof(GUI_Button_Feedback)))	
			highlighting = (GUI_Button_Feedback)gameObject.GetComponent(typeof(GUI_Button_Feedback));	
	}
	
	public virtual void Update () 
	{
		if(Input.touchCount > 0) {
			Touch touch = Input.touches[0];
			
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
				// Over is cleared before OnMouseUp, so a touch release is accepted through the
				// touch-position hit test there.
				touchBeganHere = false;
				over = false;
				OnMouseUp();
				OnMouseExit();
			}
		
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
	}

	public virtual void OnMouseEnter()
	{
	}
	
	public virtual void OnMouseDown()
	{
	}
	
	public virtual void OnMouseExit()
	{
	}
	
	public virtual void OnMouseUp()
	{
		// With no touches, the default Touch has position (0,0); the mouse-position test then
		// decides on desktop.
		Touch touch=new Touch();
		
		if(Input.touchCount > 0) {
			touch = Input.touches[0];
		}
		
		if(
			over == true
			|| gameObject.guiTexture.HitTest(touch.position)
			|| gameObject.guiTexture.HitTest(Input.mousePosition)
		) {
			// Acts only once while Data.clickRecognized is false and menu input is not blocked.
			if(Data.clickRecognized == false && Data.blockMenuInput == false) {
				if(highlighting) {
					highlighting.Click();
					
					if(highlighting.clickSound)
						MGS.interpreter.PlaySound(highlighting.clickSound);
				}
				
				// Set before acting, so later calls do nothing until the flag is cleared
				// elsewhere.
				Data.clickRecognized = true;
				
				// Set by the language button when a speech language's bundle is not ready.
				if(LocalizationManager.chosenNotReadyLanguage == false) {
					((CinemaPanel)GameObject.Find("PanelCinema").GetComponent(typeof(CinemaPanel))).Hide();
					((CreditsPanel)GameObject.Find("PanelCredits").GetComponent(typeof(CreditsPanel))).Hide();
					((MenuOptionsPanel)GameObject.Find("PanelMOptions").GetComponent(typeof(MenuOptionsPanel))).Hide();
					((MenuLoadSavePanel)GameObject.Find("PanelMLoadSave").GetComponent(typeof(MenuLoadSavePanel))).Hide();
					
					buttons.SetActive(true);
					gameObject.SetActive(false);
					
					// Persists any options changed in the panels before returning to the main
					// buttons.
					Data.SaveGameProperties();
				} else {
					print("Eine nicht heruntergeladene Sprache wurde gewählt. Laden sie sie herunter oder wählen sie ein andere.");
					requester.SetActive(true);
					blackPlane.SetActive(true);
				}
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
