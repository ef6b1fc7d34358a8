/*
 * Each frame while sync is set, this object goes on layer 13 when the reference object is closer
 * to the 3D camera than the player is, and on layer 9 otherwise; equal distances give layer 9.
 */
using UnityEngine;

[System.Serializable]
public class HandleHideMask : MonoBehaviour
{
	public GameObject reference3DObject;
	private MainGameScript MGS;
	public bool inFront;
	
	public virtual  void  Start (){
		MGS = (MainGameScript)GameObject.Find ("Main").GetComponent (typeof(MainGameScript));
	}
	
	public virtual  void  Update (){
		if (Data.sync) {
			if (Vector3.Distance (reference3DObject.transform.position, MGS.Cam3D.transform.position) < Vector3.Distance (MGS.Player.transform.position, MGS.Cam3D.transform.position)) {
				this.gameObject.layer = 13;
			} else {
				this.gameObject.layer = 9;
			}
		}
	}
	
	public virtual void Main(){}
}
