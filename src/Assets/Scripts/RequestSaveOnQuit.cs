/*
 * Handles the choice to save before leaving. It closes the dialog and sets wantsToMenu, then opens
 * the save location requester. The SaveRequest.Save that follows will go to the main menu once the
 * game is saved.
 */
using UnityEngine;

public class RequestSaveOnQuit : MonoBehaviour {

	public GameObject saveLocationRequester;
	public GameObject requester;
	public GameObject plane;
	public MainGameScript MGS;
	
	public GUI_Button_Feedback highlighting;

	public virtual void  Start (){
		MGS=(MainGameScript)GameObject.Find("Main").GetComponent(typeof(MainGameScript));
		if(gameObject.GetComponent(typeof(GUI_Button_Feedback)))highlighting = (GUI_Button_Feedback)gameObject.GetComponent(typeof(GUI_Button_Feedback));
	}
	
	public virtual void  Update (){
	
	}
	
	public virtual void  OnMouseUp (){
		if (highlighting) { highlighting.Click(); if (highlighting.clickSound) MGS.interpreter.PlaySound(highlighting.clickSound); };
		Data.clickRecognized=true;
		Data.blockMenuInput=false;
		requester.SetActive(false);
		plane.SetActive(false);
		// The flag must be set here, before the save dialog runs, because Save checks it only
		// after writing the slot.
		Data.wantsToMenu=true;
		saveLocationRequester.SetActive(true);
	}
}
