using UnityEngine;

/// <summary>
/// LoupeButton: Lupen-Button der Inventarleiste ("BtnLoupe"); zeigt die Lupen über den Hotspots der Szene.
/// </summary>
public class LoupeButton : MonoBehaviour
{
	public virtual void Update()
	{
		// A tap counts only when the first touch ends over this button's GUITexture; other fingers
		// are not checked.
		if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Ended && gameObject.guiTexture.HitTest(Input.touches[0].position)) Data.MGS.SetLoupe();
	}

	//ein Tipp schickt auch OnMouseUp, er wird aber schon in Update behandelt; kein Klick in die Szene (auch nicht in den Seitenleisten)
	public virtual void OnMouseUp()
	{
		Data.clickOutOfSafeFrame = true;
		// Only a mouse click comes with no touches; a tap already called SetLoupe in Update and
		// would call it twice.
		if (Input.touchCount == 0) Data.MGS.SetLoupe();
	}
}
