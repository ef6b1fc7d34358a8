using UnityEngine;

/// <summary>
/// Plane_Button_Feedback: Klick-Rückmeldung eines Buttons auf einer Fläche (Renderer statt GUITexture).
/// </summary>
public class Plane_Button_Feedback : MonoBehaviour
{
	public Texture normalTexture;
	public Texture clickTexture;
	public AudioClip clickSound;

	public virtual void Click()
	{
		// Falls back to normalTexture; with no texture or no renderer, nothing changes.
		if (gameObject.renderer && (clickTexture || normalTexture))
			gameObject.renderer.material.mainTexture = clickTexture ? clickTexture : normalTexture;
	}
}
