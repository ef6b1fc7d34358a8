/*
 * Turns mouse input and the first touch on a GUI texture into MainGameScript calls for one
 * inventory entry. Start strips a leading '!' from the object name, which marks entries that can
 * start actions, and replaces the name with the index of the Data.aObj row whose column 1 matches
 * it.
 */
using UnityEngine;

[System.Serializable]
/// <summary>
/// Show inv button_functions.
/// </summary>
public class ShowInvButton_Functions : MonoBehaviour {

	public string sName;
	public GameObject go;
	public bool over;
	public bool touchBeganHere = false;
	
	public MainGameScript mainGameScript;
	
	public void Start(){
		
		touchBeganHere = false;

		if(this.name.Substring(0,1) == "!") sName = this.name.Substring(1);
		else sName = this.name;
		
		mainGameScript = GameObject.Find("Main").GetComponent(typeof(MainGameScript)) as MainGameScript;
		
		// Row count assumes 16 columns per row, e.g. 320 elements give 20 rows; without a break,
		// the last matching row wins.
		for(var i=0;i< Data.aObj.Length /16;i++){
			if(Data.aObj[i,1] == sName)sName = i.ToString();
		}
	}

	public void Update(){
		if(Input.touchCount > 0){
			var touch = Input.touches[0];
			if(over){OnMouseOver();}
			if(touch.phase == TouchPhase.Began && this.gameObject.guiTexture.HitTest(touch.position))
			{
				over = true; 
				touchBeganHere = true;
			}
			// A touch ending while over opens the inventory, hides the GUI cursor and, for '!'
			// entries, starts the touch action for that row.
			if(over && touch.phase == TouchPhase.Ended)
			{
				touchBeganHere = false;
				over = false;
				mainGameScript.showInventory();
				mainGameScript.GuiCursor.SetActive(false);
				if(this.name.Substring(0,1) == "!") mainGameScript.startInvTouchAction(int.Parse(sName));
				OnMouseExit();
			}
			if(over){
				// Leaving the button mid-touch starts a drag only if the touch began on a '!'
				// entry.
				if(touch.phase == TouchPhase.Moved && !this.gameObject.guiTexture.HitTest(touch.position))
				{
					if(touchBeganHere && this.name.Substring(0,1) == "!") mainGameScript.StartMouseDrag();
					over = false;
					touchBeganHere = false;
				}
			}
			else {
				if(touch.phase == TouchPhase.Moved && this.gameObject.guiTexture.HitTest(touch.position))
				{   over = true;
				OnMouseOver();}
			}
		}
	}

	public void OnMouseOver(){

		mainGameScript.setNewGuiMouseOver(int.Parse(sName));
		if((Data.curIndexOnMouse != -1)) mainGameScript.showInventory();
		if(this.name.Substring(0,1) == "!" && Input.GetMouseButtonUp(1)) mainGameScript.startInvMouseAction(int.Parse(sName), true);
	}
	
	public void OnMouseEnter(){
		mainGameScript.setNewGuiMouseOver(int.Parse(sName));
	}
	
	public void OnMouseDown(){
		if(this.name.Substring(0,1) == "!" && !mainGameScript.TabletTouchControl) mainGameScript.startInvMouseAction(int.Parse(sName));
	}
	
	public void OnMouseExit(){
	}
}
