/*
 * Menu button that quits the application when it is released over its GUITexture. Update turns the
 * first touch into calls to the OnMouse handlers, tracking in over whether the touch is on the
 * texture. Unity's mouse callbacks reach the same OnMouseUp for clicks. There is no highlight or
 * sound, and the other handlers are empty.
 */
using UnityEngine;

[System.Serializable]
public class GUI_M_QuitButton : MonoBehaviour
{
	public bool over;
	public bool touchBeganHere;

	public MainGameScript MGS;

	public GameObject buttons;
	public GameObject backButton;

	public GUI_M_QuitButton() {}

	public virtual void Start () {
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

	        // over is reset before OnMouseUp, so only the hit tests there decide whether to quit.
	        if (over && touch.phase == TouchPhase.Ended) {
	            touchBeganHere = false;
	            over = false;
	            OnMouseUp();
	            OnMouseExit();
	        }

	        if (over) {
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

	public virtual void OnMouseOver () {}

	public virtual void OnMouseEnter () {}

	public virtual void OnMouseDown () {}

	public virtual void OnMouseExit () {}

	public virtual void OnMouseUp ()
	{
	var touch = new Touch();
	
		// Unlike the load and options buttons, there is no Data.blockMenuInput check, so this
		// works while a requester blocks the menu.
		if (Input.touchCount > 0)
		touch = Input.touches[0];
	
		if (over || gameObject.guiTexture.HitTest(touch.position) || gameObject.guiTexture.HitTest(Input.mousePosition))
		{
			// Application.Quit has no effect in the editor.
			Application.Quit();
		}
	}

	public virtual void Main () {}
}
