/*
 * Shows the in-game options panel by moving it in front of Cam2D and hides it by moving it away.
 * It never deactivates the panel and loads no properties. MGS is found in Start and must be set
 * before Show or Hide runs.
 */
using UnityEngine;

//optionsmenue im spiel

public class OptionsPanel : MonoBehaviour {
	public int scrollIndex;
	
	public MainGameScript MGS;
	

	public virtual void  Start (){
		MGS=(MainGameScript)GameObject.Find("Main").GetComponent(typeof(MainGameScript));
	}
	
	public virtual void  Update (){
	
	}
	public virtual void  Show (){
		
			scrollIndex = 0;
	    
	    	// Show resets scrollIndex and aligns the panel with the camera in x and y, 200 units
	    	// in front in z.
	    	var camPosY= MGS.Cam2D.transform.position.y;
	    	var pos= transform.gameObject.transform.position;
	    	pos.y=camPosY;
	    	transform.gameObject.transform.position=pos;
			
			Debug.Log(MGS.Cam2D.transform.position.z);
			
			var camPosZ= MGS.Cam2D.transform.position.z+200;
	    	pos= transform.gameObject.transform.position;
	    	pos.z=camPosZ;
	    	transform.gameObject.transform.position=pos;
			
			var camPos= MGS.Cam2D.transform.position.x;
	    	pos= transform.gameObject.transform.position;
	    	pos.x=camPos;
	    	transform.gameObject.transform.position=pos;
	    
	}
	public virtual void  Hide (){
		// The panel is parked at camera x plus 12000 with z fixed at 300; a camera at x = 0 puts
		// it at x = 12000.
		var camPos= MGS.Cam2D.transform.position.x+12000;
		var pos= transform.gameObject.transform.position;
	    pos.x=camPos;
	    transform.gameObject.transform.position=pos;
		
		pos= transform.gameObject.transform.position;
	    pos.z=300;
	    transform.gameObject.transform.position=pos;
	}
	
} //class
