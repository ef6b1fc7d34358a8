/*
 * Menu button that opens the cinema panel. A click hides the main button group and shows the back
 * button, which closes the panel again. Update maps the first touch onto the mouse callbacks by
 * hit-testing the GUITexture. Highlighting is shown on hover only while a touch or the left mouse
 * button is down, and removed on exit. A click is accepted when over is set or the stored touch or
 * the mouse position hits the texture, and only while Data.sync is true.
 */
using UnityEngine;

[System.Serializable]
public class GUI_M_CinemaButton : MonoBehaviour
{
	public bool over;
	public bool touchBeganHere;
	
	public MainGameScript MGS;
	
	public GameObject buttons;
	public GameObject backButton;
	
	/// <summary>
	/// Kept between frames, so OnMouseUp can test the last seen touch even after it has ended.
	/// </summary>
	public Touch touch;
	
	public GUI_Button_Feedback highlighting;
	
	
	public virtual void Start () 
	{
		if(gameObject.GetComponent(typeof(GUI_Button_Feedback)))	
			highlighting = (GUI_Button_Feedback)gameObject.GetComponent(typeof(GUI_Button_Feedback));	
	
		MGS = (MainGameScript)GameObject.Find("Main").GetComponent(typeof(MainGameScript));
	}
	
	public virtual void Update () 
	{
		if(Input.touchCount > 0) {
			touch = Input.touches[0];
			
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
				// Over is cleared before OnMouseUp, so a touch release is accepted through the hit
				// test on the stored touch position.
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
		if(highlighting) {
			// Highlights only while pressing, so a plain mouse hover does not light the button.
			if(Input.touchCount > 0 || Input.GetMouseButton(0))
				highlighting.Over();
		}
	}

	public virtual void OnMouseEnter()
	{
	}
	
	public virtual void OnMouseDown()
	{
	}
	
	public virtual void OnMouseExit()
	{
		if(highlighting)
			highlighting.Exit();
	}
	
	public virtual void OnMouseUp()
	{
		// With no current touch, the value stored by Update is reused.
		if(Input.touchCount > 0)
			touch = Input.touches[0];
		
		if(
			over == true
			|| gameObject.guiTexture.HitTest(touch.position)
			|| gameObject.guiTexture.HitTest(Input.mousePosition)
		) {
			// Clicks are ignored while Data.sync is false.
			if(Data.sync == true) {
				if(highlighting) {
					highlighting.Click();
					
					if(highlighting.clickSound)
						MGS.interpreter.PlaySound(highlighting.clickSound);
				}
				
				((CinemaPanel)GameObject.Find("PanelCinema").GetComponent(typeof(CinemaPanel))).Show();
				
				buttons.SetActive(false);
				backButton.SetActive(true);
				// Clears over so the next frame's touch handling does not treat the button as
				// still pressed.
				over = false;
			}
		}
	}
	
	public virtual void Main ()
	{
	}
}
