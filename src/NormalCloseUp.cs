/*
 * Holds an interactable object index and, on Start, caches the MainGameScript from the object
 * named Main.
 */
using UnityEngine;

[System.Serializable]
public class NormalCloseUp : MonoBehaviour
{
	public MainGameScript MGS;
	public int interactableObjIndex;
	
	public virtual  void  Start (){
		MGS = (MainGameScript)GameObject.Find ("Main").GetComponent (typeof(MainGameScript));
	}
	
	public virtual  void  Update (){
	}
	
	public virtual  void  Main (){}
}
