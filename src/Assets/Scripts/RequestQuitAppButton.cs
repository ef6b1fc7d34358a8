/*
 * Controls the quit-app dialog. Pressing Escape closes it the same way the back button does.
 * Clicking writes an autosave unless the current scene is the menu scene, then quits the
 * application.
 */
using UnityEngine;

public class RequestQuitAppButton : MonoBehaviour {

	public GameObject requester;
	public GameObject plane;
	public MainGameScript MGS;
	
	public GUI_Button_Feedback highlighting;
	public GUI_LocaDownloadButton downloadButton;


	public virtual void  Start (){
		MGS=(MainGameScript)GameObject.Find("Main").GetComponent(typeof(MainGameScript));
		if(gameObject.GetComponent(typeof(GUI_Button_Feedback)))highlighting = (GUI_Button_Feedback)gameObject.GetComponent(typeof(GUI_Button_Feedback));
	}
	
	public virtual void  Update (){
	
		// Update runs only while this object is active, so Escape is caught only while the dialog
		// is shown.
		if(Input.GetKeyUp (KeyCode.Escape)) {
			Data.clickRecognized=true;
			Data.blockMenuInput=false;
			requester.SetActive(false);
			plane.SetActive(false);
			Data.sync=true;
			Time.timeScale=1;
		}
	
	}
	
	public virtual void  OnMouseUp (){
		// No autosave is written from the menu scene; Application.Quit has no effect inside the
		// editor.
		if (Data.currentSceneIndex != Data.menuScene) Data.SaveAutoSave();
		Application.Quit();
	}
}
