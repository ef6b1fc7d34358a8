using UnityEngine;

/// <summary>
/// RequesterButton: öffnet eine Abfrage (z.B. "Zum Hauptmenü?" oder "Spiel beenden?") mit ihrer Abdunkelung.
/// </summary>
public class RequesterButton : MonoBehaviour
{
	public GameObject requester;
	public GameObject plane;

	public virtual void Update()
	{
		if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Ended && gameObject.guiTexture.HitTest(Input.touches[0].position)) OnMouseUp();
	}

	public virtual void OnMouseUp()
	{
		// One requester at a time; until the flag is cleared elsewhere, further taps and clicks
		// here do nothing.
		if (Data.blockMenuInput) return;
		Data.blockMenuInput = true;
		requester.SetActive(true);
		plane.SetActive(true);
	}
}
