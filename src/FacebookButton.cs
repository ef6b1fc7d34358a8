/*
 * Opens url through Application.OpenURL on mouse release, but only when menu input is not blocked
 * and sync is set; Start caches the MainGameScript found on the object named Main.
 */
using UnityEngine;

[System.Serializable]
public class FacebookButton : MonoBehaviour
{
	public MainGameScript MGS;
	public string url;
	
	public virtual  void  Start (){
		MGS = (MainGameScript)GameObject.Find ("Main").GetComponent (typeof(MainGameScript));
	}
	
	public virtual  void  Update (){
		if (Input.touchCount > 0) {
			Touch touch = Input.touches[0];
        	if (touch.phase == TouchPhase.Ended && this.gameObject.guiTexture.HitTest(touch.position)) {
        		
        	}
		}
	}
	
	public virtual  void  OnMouseUp (){
		if (!Data.blockMenuInput && Data.sync)
			Application.OpenURL (url);
	}
	public virtual  void  Main (){}
}
