using UnityEngine;

/// <summary>
/// MenuButton: Menü-Button der Inventarleiste ("BtnMenu") und Schließen-Button des Spielmenüs und des Tagebuchs;
/// wirkt wie die Zurück-Taste (AndroidBackButton2.Back).
/// </summary>
public class MenuButton : MonoBehaviour
{
	public AndroidBackButton2 backKey;

	public virtual void Update()
	{
		if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Ended && gameObject.guiTexture.HitTest(Input.touches[0].position)) backKey.Back();
	}

	//ein Tipp schickt auch OnMouseUp, er wird aber schon in Update behandelt; kein Klick in die Szene (auch nicht in den Seitenleisten)
	public virtual void OnMouseUp()
	{
		Data.clickOutOfSafeFrame = true;
		// No touches means a mouse click; a tap already called Back in Update and would otherwise
		// call it twice.
		if (Input.touchCount == 0) backKey.Back();
	}
}
