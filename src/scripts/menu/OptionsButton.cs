using UnityEngine;

/// <summary>
/// OptionsButton: Optionen-Button des Spielmenüs ("BtnInGameOptions"); zeigt die Einstellungen (PanelOptionsGUI) vor dem laufenden Spiel.
/// </summary>
public class OptionsButton : MonoBehaviour
{
	public MenuOptionsPanel options;

	public virtual void Update()
	{
		if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Ended && gameObject.guiTexture.HitTest(Input.touches[0].position)) options.Show();
	}

	//ein Tipp schickt auch OnMouseUp, er wird aber schon in Update behandelt; kein Klick in die Szene (auch nicht in den Seitenleisten)
	public virtual void OnMouseUp()
	{
		Data.clickOutOfSafeFrame = true;
		// Only a mouse click comes with no touches; a tap already showed the options in Update, so
		// they are not shown twice.
		if (Input.touchCount == 0) options.Show();
	}
}
