/*
 * A checkbox that, on mouse-up unless menu input is blocked, flips the Data flag chosen by
 * optionIndex and shows the matching texture; for shadows or antialiasing it then reapplies the
 * quality settings through the shadow manager.
 */
using UnityEngine;

/// <summary>
/// GUI_CheckBoxButton: Kontrollkästchen einer Option. optionIndex: 0 Schatten, 1 Bildschirmsperre, 2 Kantenglättung, 3 Untertitel.
/// </summary>
public class GUI_CheckBoxButton : MonoBehaviour
{
	public int optionIndex;
	public bool isChecked;
	public Texture checkedTexture;
	public Texture uncheckedTexture;

	public virtual void Set(bool value)
	{
		isChecked = value;
		Texture texture = value ? checkedTexture : uncheckedTexture;
		if (texture && gameObject.guiTexture) gameObject.guiTexture.texture = texture;
	}

	public virtual void OnMouseUp()
	{
		if (Data.blockMenuInput) return;
		// The assignment yields the new value, so a false flag becomes true and Set(true) shows
		// the checked texture; any other optionIndex changes nothing.
		if (optionIndex == 0) Set(Data.shadow = !Data.shadow);
		else if (optionIndex == 1) Set(Data.activateSleep = !Data.activateSleep);
		else if (optionIndex == 2) Set(Data.antialiasing = !Data.antialiasing);
		else if (optionIndex == 3) Set(Data.subtitles = !Data.subtitles);
		if (optionIndex == 0 || optionIndex == 2) Data.shadowManager.Check();
	}
}
