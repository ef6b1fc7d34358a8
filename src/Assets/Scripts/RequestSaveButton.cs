using UnityEngine;
using System.Collections;

public class RequestSaveButton : MonoBehaviour {

	public GameObject requester;		//Controller-Objekt, von dem alles gesteuert wird
	public GameObject savingMessage;	//"Speichern läuft"-Screen-Logo
	public MainGameScript MGS;			
	
	public GUI_Button_Feedback highlighting;

	public virtual void  Start (){
		MGS=(MainGameScript)GameObject.Find("Main").GetComponent(typeof(MainGameScript));
		if(gameObject.GetComponent(typeof(GUI_Button_Feedback)))highlighting = (GUI_Button_Feedback)gameObject.GetComponent(typeof(GUI_Button_Feedback));
	}
	
	public virtual void  Update (){
	
	}
	
	/// <summary>
	/// Runs as a coroutine so the saving message can be drawn before the save starts.
	/// </summary>
	public virtual IEnumerator  OnMouseUp (){
		if (highlighting) { highlighting.Click(); if (highlighting.clickSound) MGS.interpreter.PlaySound(highlighting.clickSound); };
		savingMessage.SetActive(true);			//"Speichern läuft"-Screen-Logo einblenden
		((SaveRequest)requester.GetComponent(typeof(SaveRequest))).Hide();
		// Yields so the message shows and the requester hides on screen before Save runs in this
		// same call.
		yield return new WaitForSeconds(0.00000000001f);
		Data.clickRecognized=true;
		Data.menu=false;//wird nicht automatisch gemacht
		MGS.TooltipTopAlwaysVisible=true; //wird nicht automatisch gemacht
		
		MGS.showTooltip();//wird nicht automatisch gemacht
		((SaveRequest)requester.GetComponent(typeof(SaveRequest))).Save();
		// Game speed is restored only after Save returns.
		Time.timeScale=1;
		savingMessage.SetActive(false);			//"Speichern läuft"-Screen-Logo ausblenden
	}
}
