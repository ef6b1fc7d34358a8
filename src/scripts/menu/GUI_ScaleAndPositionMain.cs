using UnityEngine;

/// <summary>
/// GUI_ScaleAndPositionMain: Anteil der Bildschirmbreite, den der 4:3-Rahmen einnimmt (gesetzt von MainGameScript).
/// </summary>
public class GUI_ScaleAndPositionMain : MonoBehaviour
{
	/// <summary>
	/// 1 means the frame spans the full screen width; smaller values narrow it.
	/// </summary>
	public static float widthPercentUsedInSafeFrame = 1;
}
