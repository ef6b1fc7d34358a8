using UnityEngine;

/// <summary>
/// DiaryButton: Tagebuch-Button der Inventarleiste ("BtnDiary"); öffnet das Tagebuch wie openDiary(0) im Drehbuch.
/// </summary>
public class DiaryButton : MonoBehaviour
{
	public virtual void Update()
	{
		// Only the first touch counts, and only when it ends over the button.
		if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Ended && gameObject.guiTexture.HitTest(Input.touches[0].position)) Data.MGS.interpreter.OpenDiary("0");
	}

	//ein Tipp schickt auch OnMouseUp, er wird aber schon in Update behandelt; kein Klick in die Szene (auch nicht in den Seitenleisten)
	public virtual void OnMouseUp()
	{
		Data.clickOutOfSafeFrame = true;
		if (Input.touchCount == 0) Data.MGS.interpreter.OpenDiary("0");
	}
}
