/*
 * Handles a button that, on a mouse or touch release, ends menu mode, switches to play mode and
 * deactivates itself. It then sends the Interpreter on "PanelInventory" an action whose first
 * number is parsed from this GameObject's name.
 */
using UnityEngine;

public class PortalButton : MonoBehaviour {

	public MainGameScript MGS;


	public virtual void  Start (){
	
		MGS=(MainGameScript)GameObject.Find("Main").GetComponent(typeof(MainGameScript));
	}
	
	public virtual void  Update (){
		// Only the first touch counts, and only when it ends inside this object's guiTexture;
		// OnMouseUp is then called by hand.
		if ( Input.touchCount > 0 ) { 
	   		var touch = Input.touches[0];
	   		if ( touch.phase == TouchPhase.Ended ) 
	   		{
	   			if (transform.gameObject.guiTexture.HitTest(touch.position))
	   			{
	   				MGS.playMode = true;
	   				OnMouseUp();
	   			} 
	   		}
	   	}	
	}
	public virtual void  OnMouseUp (){
		Data.menu=false;//wird nicht automatisch gemacht
		MGS.playMode=true;
		transform.gameObject.SetActive(false);

		MGS.TooltipTopAlwaysVisible=true;
		
		Interpreter interpreter = (Interpreter)GameObject.Find("PanelInventory").GetComponent(typeof(Interpreter));
		// The object name must be integer text: a name of "7" gives SetAction(7, 13), while any
		// other name makes int.Parse throw.
		interpreter.SetAction(int.Parse(transform.gameObject.name),13);

	}
}
