/*
 * Menu button that opens the load/save panel when it is tapped or clicked. Update turns the first
 * touch of each frame into calls to the same OnMouse handlers that Unity calls for mouse input,
 * and uses over to track whether that touch is on the GUITexture. OnMouseUp does nothing while
 * Data.blockMenuInput is set. Otherwise it gives click feedback, shows the panel found by name,
 * hides the buttons group and shows the back button.
 */
using UnityEngine;

[System.Serializable]
public class GUI_M_LoadButton : MonoBehaviour
{
	public bool over;
	public bool touchBeganHere;

	public MainGameScript MGS;

	public GameObject buttons;
	public GameObject backButton;

	public Touch touch;

	public GUI_Button_Feedback highlighting;

	public GUI_M_LoadButton() {}

	public virtual void Start ()
	{
		// The feedback component is optional, and every later use of highlighting checks it first.
		if (GetComponent(typeof(GUI_Button_Feedback))) highlighting = (GetComponent(typeof(GUI_Button_Feedback)) as GUI_Button_Feedback);
		// Needs a GameObject named Main that carries MainGameScript, whose interpreter plays the
		// click sound.
		MGS = (GameObject.Find("Main").GetComponent(typeof(MainGameScript)) as MainGameScript);
	}

	public virtual void Update ()
	{
	    if (Input.touchCount > 0) {
	        var touch = Input.touches[0];
	        if (over)
	            OnMouseOver();

	        if (touch.phase == TouchPhase.Began && gameObject.guiTexture.HitTest(touch.position)) {
	            over = true;
	            touchBeganHere = true;
	            OnMouseEnter();
	        }

	        // over is cleared before OnMouseUp runs, so the release counts only if the touch or
	        // mouse position still hits the texture.
	        if (over && touch.phase == TouchPhase.Ended) {
	            touchBeganHere = false;
	            over = false;
	            OnMouseUp();
	            OnMouseExit();
	        }

	        if (over) {
	            // Dragging off the button ends the hover without calling OnMouseUp.
	            if (touch.phase == TouchPhase.Moved && !gameObject.guiTexture.HitTest(touch.position)) {
	                over = false;
	                touchBeganHere = false;
	                OnMouseExit();
	            }
	        }
	        else if (touch.phase == TouchPhase.Moved && gameObject.guiTexture.HitTest(touch.position)) {
	            over = true;
	            OnMouseOver();
	        }
	    }
	}

	public virtual void OnMouseOver ()
	{
		if (highlighting)
			if (Input.touchCount > 0 || Input.GetMouseButton(0)) highlighting.Over();
	}

	public virtual void OnMouseEnter () {}

	public virtual void OnMouseDown () {}

	public virtual void OnMouseExit ()
	{
		if (highlighting)
		highlighting.Exit();
	}

	public virtual void OnMouseUp ()
	{
		if (!Data.blockMenuInput) {
			// With no touch active, the stored touch field keeps its last value.
			if (Input.touchCount > 0)
			touch = Input.touches[0];

			if (over || gameObject.guiTexture.HitTest(touch.position) || gameObject.guiTexture.HitTest(Input.mousePosition))
			{
				if (highlighting)
				{
					highlighting.Click();
					
					if (highlighting.clickSound)
				 	MGS.interpreter.PlaySound(highlighting.clickSound);
				}

				(( GameObject.Find("PanelMLoadSave").GetComponent(typeof(MenuLoadSavePanel)) as MenuLoadSavePanel)).Show();

				// The main buttons are swapped for the back button while the panel is open.
				buttons.SetActive(false);
				backButton.SetActive(true);
			}
		}
	}

	public virtual void Main () {}
}
