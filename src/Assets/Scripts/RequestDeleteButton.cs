/*
 * Handles the confirm button of a delete request. After feedback it calls SaveRequest.Delete,
 * which deletes the stored slot, rebuilds the parent panel's slot list and closes the dialog. The
 * requester must carry a SaveRequest component, or the cast result is null and the call throws.
 */
using UnityEngine;

public class RequestDeleteButton : MonoBehaviour {

	public GameObject requester;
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
		
		((SaveRequest)requester.GetComponent(typeof(SaveRequest))).Delete();
	}
}
