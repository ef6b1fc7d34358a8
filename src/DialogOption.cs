using UnityEngine;

/// <summary>
/// DialogOption: eine Antwort im Dialog; ein Klick führt ihre Zeile aus.
/// </summary>
public class DialogOption : MonoBehaviour
{
	public int row;

	public virtual void Update()
	{
		// A touch that ends over this option's text is sent to OnMouseUp, so touch and mouse
		// clicks run the same action.
		if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Ended && gameObject.guiText.HitTest(Input.touches[0].position)) OnMouseUp();
	}

	public virtual void OnMouseUp()
	{
		Data.MGS.startDlgTouchAction(row);
	}
}
