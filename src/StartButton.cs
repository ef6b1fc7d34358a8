/*
 * Start-menu button for the Data.aObj row named menuBtnStart2. A release while hovered, with menu
 * input not blocked, leaves the menu, restores the object table from its backup and sends action
 * 13 for that row to the Interpreter.
 */
using UnityEngine;

[System.Serializable]
/// <summary>
/// Start button.
/// </summary>
public class StartButton : MonoBehaviour {

	public int index;
	public MainGameScript MGS;
	public bool over;
	public GUI_Button_Feedback highlighting;

	public void Start () {
		if(gameObject.GetComponent(typeof(GUI_Button_Feedback)))
			highlighting = gameObject.GetComponent(typeof(GUI_Button_Feedback)) as GUI_Button_Feedback;
		
		var anz = Data.aObj.Length /16;
		for(var i=0;i < anz;i++){ 
			if((Data.aObj[i,1] == "menuBtnStart2")){ 
				index = i;
				break;
			} 
		}
		
		MGS = GameObject.Find("Main").GetComponent(typeof(MainGameScript)) as MainGameScript;
	}
	
	public void Update(){
		if(Input.touchCount > 0){
			var touch = Input.touches[0];
			// A touch ending on the button calls OnMouseUp, which still needs over to have been
			// set by OnMouseOver.
			if(touch.phase == TouchPhase.Ended && this.gameObject.guiTexture.HitTest(touch.position))
			{ 
				MGS.playMode = true;
				OnMouseUp();
			}
		}
	}

	public void OnMouseOver(){
		over = true;
	}
	
	public void OnMouseEnter(){
	}
	
	public void OnMouseDown(){	
	}
	
	public void OnMouseExit(){		
		over = false;
	}
	
	public void OnMouseUp(){
		if(over && !Data.blockMenuInput){
			Data.wantsToMenu = false;
			Data.menu = false;
			
			MGS.playMode = true;

			if(highlighting){
				highlighting.Click();
				if(highlighting.clickSound)
					MGS.interpreter.PlaySound(highlighting.clickSound);
			}


			// Copies the backup over Data.aObj in row-major element order, as many elements as the
			// backup holds.
			System.Array.Copy(Data.aObjBackUp, Data.aObj, Data.aObjBackUp.Length);
			MGS.TooltipTopAlwaysVisible = true;
			MGS.showTooltip();
			
			
			(GameObject.Find("PanelInventory").GetComponent(typeof(Interpreter)) as Interpreter).SetAction(index, 13);
		}
	}
}
