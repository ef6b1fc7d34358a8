/*
 * Pauses the game, or resumes it when play is set, through MainGameScript, either on a mouse-up or
 * on a touch that ends on the button, which calls OnMouseUp directly.
 */
using UnityEngine;

/// <summary>
/// PauseButton: Pause- bzw. (mit play) Weiter-Button einer Zwischensequenz.
/// </summary>
public class PauseButton : MonoBehaviour
{
	public bool play;

	public virtual void Update()
	{
		if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Ended && gameObject.guiTexture.HitTest(Input.touches[0].position)) OnMouseUp();
	}

	public virtual void OnMouseUp()
	{
		MainGameScript MGS = (MainGameScript)GameObject.Find("Main").GetComponent(typeof(MainGameScript));
		if (play) MGS.DePause();
		else MGS.Pause();
	}
}
