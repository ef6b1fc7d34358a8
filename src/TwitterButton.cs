/*
 * Opens a fixed web page in the system browser on mouse release, but only while menu input is not
 * blocked and Data.sync is set.
 */
using UnityEngine;

[System.Serializable]
/// <summary>
/// Twitter button.
/// </summary>
public class TwitterButton : MonoBehaviour {
	
	public MainGameScript MGS;
	
	public void Start () {
		MGS = GameObject.Find("Main").GetComponent(typeof(MainGameScript)) as MainGameScript;
	}
	
	public void Update(){
		if(Input.touchCount > 0){
			var touch = Input.touches[0];
			if(touch.phase == TouchPhase.Ended && this.gameObject.guiTexture.HitTest(touch.position))
			{ 
			}
		}
	}
	
	public void OnMouseUp(){
		if(!Data.blockMenuInput && Data.sync)
			Application.OpenURL("https://www.twitter.com/@example_game");
	}
}
