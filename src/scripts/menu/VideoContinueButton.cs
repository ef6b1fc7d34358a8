using UnityEngine;

/// <summary>
/// VideoContinueButton: im Pausenmenü des Videos ("PauseMenu"); setzt das Video fort.
/// </summary>
public class VideoContinueButton : MonoBehaviour
{
	public virtual void Update()
	{
		if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Ended && gameObject.guiTexture.HitTest(Input.touches[0].position)) OnMouseUp();
	}

	/// <summary>
	/// Needs an object named Main with a MainGameScript; without one, GameObject.Find gives null
	/// and this throws.
	/// </summary>
	public virtual void OnMouseUp()
	{
		((MainGameScript)GameObject.Find("Main").GetComponent(typeof(MainGameScript))).continueVideo();
	}
}
