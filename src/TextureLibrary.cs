using UnityEngine;

/// <summary>
/// TextureLibrary: die Mauszeiger. cursors[Zustand]: 0 normal, 1 Gegenstand, 3 Ansehen+Benutzen, 4 Benutzen, 5 Kombination, 6 Ansehen, 8 Überspringen.
/// </summary>
public class TextureLibrary : MonoBehaviour
{
	public Texture cursor;
	/// <summary>
	/// Must hold at least 9 entries so that state 8 exists.
	/// </summary>
	public Texture[] cursors;
	public Texture touch_point;
}
