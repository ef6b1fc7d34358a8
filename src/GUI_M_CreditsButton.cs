/*
 * Menu button that shows the credits panel and swaps the main button group for the back button.
 * Touch is mapped onto the mouse callbacks in Update as in the other menu buttons, and OnMouseOver
 * only sets over. Its click checks neither Data.sync nor Data.blockMenuInput and plays no
 * feedback.
 */
using UnityEngine;

[System.Serializable]
public class GUI_M_CreditsButton : MonoBehaviour
{
	public bool over;
	public bool touchBeganHere;
	
	public MainGameScript MGS;
	
	public GameObject buttons;
	public GameObject backButton;
	
	public virtual void Start () 
	{
		MGS = (MainGameScript)GameObject.Find("Main").GetComponent(typeof(MainGameScript));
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
	}
	
	public virtual void OnMouseUp()
	{
		// With no touches, the default Touch has position (0,0); the mouse-position test then
		// decides on desktop.
		Touch touch = new Touch();
		
		if(Input.touchCount > 0)
			touch = Input.touches[0];
		
		if(
			over == true
			|| gameObject.guiTexture.HitTest(touch.position)
			|| gameObject.guiTexture.HitTest(Input.mousePosition)
		) {
			((CreditsPanel)GameObject.Find("PanelCredits").GetComponent(typeof(CreditsPanel))).Show();
			
			buttons.SetActive(false);
			backButton.SetActive(true);
			// Clears over so a held state does not carry into the next interaction.
			over = false;
		}
	}
	
	public virtual void Main ()
	{
	}
}
