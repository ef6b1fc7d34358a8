/*
 * Sizes two side bars to the screen width left over beside a 4:3 region centred by height, then
 * moves each bar outward along its own x axis by five times its new scale.
 */
using UnityEngine;

[System.Serializable]
/// <summary>
/// Black side planes.
/// </summary>
public class BlackSidePlanes : MonoBehaviour {

	public GameObject left;
	public GameObject right;

	public void Start () {
		// Example: at 1920x1080 the 4:3 width is 1440, so both bars get x scale 480.
		float wScreen = Screen.height * 1.33333333333333f;
		var wBar = Screen.width - wScreen;
		var leftScale = left.gameObject.transform.localScale;
		leftScale.x = wBar;
		left.gameObject.transform.localScale = leftScale;
		var rightScale = right.gameObject.transform.localScale;
		rightScale.x = Screen.width - wScreen;
		right.gameObject.transform.localScale = rightScale;
		left.gameObject.transform.Translate(new Vector3(left.gameObject.transform.localScale.x*5,0,0));
		right.gameObject.transform.Translate(new Vector3(-right.gameObject.transform.localScale.x*5,0,0));
	}
	
	public void Update () {
		
	}
}
