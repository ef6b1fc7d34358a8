/*
 * On Escape release, if no scene fade is playing, sync is set, the interpreter works and either
 * menu or play input is free, it nearly freezes time and shows requester and plane.
 */
using UnityEngine;

[System.Serializable]
public class AndroidBackButton : MonoBehaviour
{
	public GameObject requester;
	public GameObject plane;
	
	public virtual  void  Start (){}
	
	public virtual  void  Update (){
		if (Input.GetKeyUp (KeyCode.Escape)) 
		if (!Data.MGS.sceneFadePlane.animation.isPlaying && Data.sync)
		if (((Data.menu && !Data.blockMenuInput) || (!Data.MGS.blockInput && Data.MGS.playMode && !Data.MGS.inDialogState)) && Data.interpreterWork) {
				Time.timeScale = 0.00000000001f;			      //stop game
				Data.sync = false;
				requester.SetActive (true);
				plane.SetActive (true);
				Data.blockMenuInput = true;
		}
	}
	
	public virtual void Main(){}
}
