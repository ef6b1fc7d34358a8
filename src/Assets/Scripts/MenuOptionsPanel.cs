/*
 * Shows and hides the settings panel by moving it in front of or far away from Cam2D, and keeps
 * its controls in step with the static Data properties. Start looks up MainGameScript on "Main".
 * Outside the game, Start also shows a one-time notice that no language is available, blocks menu
 * input, clears the flag and saves the properties. Show can reload the stored properties into the
 * bars, checkboxes and localisation buttons. Hide saves them again. Show and Hide both read MGS,
 * so Start must have run before either is called.
 */
using UnityEngine;

//Einstellungsmenü
public class MenuOptionsPanel : MonoBehaviour {
	public int scrollIndex;
	/// <summary>
	/// When true, Show reloads the game properties and Hide saves them; when false, neither touches
	/// Data.
	/// </summary>
	public bool loadProperties=true;
	public MainGameScript MGS;
	public GameObject musicBar;
	public GameObject soundBar;
	public GameObject shadow;
	public GameObject subtitles;
	public GameObject activateSleep;
	public GameObject gameHelp;
	public GameObject antialiasing;
	public GameObject speechButton;
	public GameObject textButton;
	public GameObject noLanguageInformation;
	public GameObject plane;
	
	/// <summary>
	/// inGame and inGameGUI pick the placement branch in Show, and either one suppresses the
	/// language notice in Start.
	/// </summary>
	public bool inGame=false;
	public bool inGameGUI=false;

	public virtual void  Start (){
		MGS=(MainGameScript)GameObject.Find("Main").GetComponent(typeof(MainGameScript));
		
		// The notice appears only in the plain menu context; input stays blocked until a request
		// button clears Data.blockMenuInput.
		if(LocalizationManager.locaManager.needToShowNoLanguageSign && !inGame && !inGameGUI){
			Data.blockMenuInput=true;
			noLanguageInformation.SetActive(true);
			plane.SetActive(true);
			
			//Erledigt die Ausgabe für den Spieler
			LocalizationManager.locaManager.needToShowNoLanguageSign=false;
			Data.SaveGameProperties();
			
		}
	}
	
	public virtual void  Update (){
	
	}
	public virtual void  Show (){
		
		if(loadProperties)
		{
			// Properties are loaded first because the checkbox Set calls below read Data's fields.
			Data.LoadGameProperties(false);
			
			musicBar.GetComponent<GUI_Bar>().computePosition();
	    	soundBar.GetComponent<GUI_Bar>().computePosition();
	    	
	    	
	    	shadow.GetComponent<GUI_CheckBoxButton>().Set(Data.shadow);
	    	activateSleep.GetComponent<GUI_CheckBoxButton>().Set(Data.activateSleep);
	    	antialiasing.GetComponent<GUI_CheckBoxButton>().Set(Data.antialiasing);
	    	subtitles.GetComponent<GUI_CheckBoxButton>().Set(Data.subtitles);
	    	
	    	speechButton.GetComponent<GUI_LocaTestButton>().UpdateVisualization();
			textButton.GetComponent<GUI_LocaTestButton>().UpdateVisualization();
		}
		
			// Each Show starts the panel scrolled back to the first entry.
			scrollIndex = 0;
	    
	    // In game without the GUI flag, the panel follows the camera's x, sits 300 units below it
	    // and 200 in front in z; for example, a camera at (500, 1000, -100) gives (500, 700, 100).
	    if(inGame && !inGameGUI){
	    
	    	// Each axis is set through a local copy because Transform.position returns a Vector3
	    	// copy, so changing a field on it directly would not move the object.
	    	var camPosY= MGS.Cam2D.transform.position.y-300;
	    	var pos= transform.gameObject.transform.position;
	    	pos.y=camPosY;
	    	transform.gameObject.transform.position=pos;
			
			var camPosZ= MGS.Cam2D.transform.position.z+200;
	    	pos= transform.gameObject.transform.position;
	    	pos.z=camPosZ;
	    	transform.gameObject.transform.position=pos;
			
			var camPos= MGS.Cam2D.transform.position.x;
	    	pos= transform.gameObject.transform.position;
	    	pos.x=camPos;
	    	transform.gameObject.transform.position=pos;
	    }
	    
	    else if(inGameGUI){
	    	// With inGameGUI the panel is pinned to x = 0 and y = 0, and only z follows the
	    	// camera.
	    	var pos= transform.gameObject.transform.position;
	    	pos.y = 0;
	    	transform.gameObject.transform.position=pos;
			
			var camPosZ2= MGS.Cam2D.transform.position.z+200;
	    	pos= transform.gameObject.transform.position;
	    	pos.z=camPosZ2;
	    	transform.gameObject.transform.position=pos;
			
	    	pos= transform.gameObject.transform.position;
	    	pos.x=0;
	    	transform.gameObject.transform.position=pos;
	    }
	    
	    else{
	    	// In the menu, the panel centres on the camera in x and y, 200 units in front.
	    	var camPosY3= MGS.Cam2D.transform.position.y;
	    	var pos= transform.gameObject.transform.position;
	    	pos.y=camPosY3;
	    	transform.gameObject.transform.position=pos;
			
			var camPosZ3= MGS.Cam2D.transform.position.z+200;
	    	pos= transform.gameObject.transform.position;
	    	pos.z=camPosZ3;
	    	transform.gameObject.transform.position=pos;
			
			var camPos3= MGS.Cam2D.transform.position.x;
	    	pos= transform.gameObject.transform.position;
	    	pos.x=camPos3;
	    	transform.gameObject.transform.position=pos;
	    }
	}
	public virtual void  Hide (){
		// The panel is parked 20000 units right of the camera at z = 300 instead of being
		// deactivated, so Show can bring it back by position alone; a camera x of 500 gives x =
		// 20500.
		var camPos= MGS.Cam2D.transform.position.x+20000;
		var pos= transform.gameObject.transform.position;
	    pos.x=camPos;
	    transform.gameObject.transform.position=pos;
		
		pos= transform.gameObject.transform.position;
	    pos.z=300;
	    transform.gameObject.transform.position=pos;
		
		
		//Daten speichern, wenn geändert wertde auch speicher!
		if(loadProperties)
		{
			Data.SaveGameProperties();
		}
	}
}
