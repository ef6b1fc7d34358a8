using UnityEngine;

/// <summary>
/// GUI_Button_Feedback: Rückmeldung eines GUITexture-Buttons. Normal-, Über- und Klick-Textur; der Klang wird vom Aufrufer gespielt.
/// </summary>
public class GUI_Button_Feedback : MonoBehaviour
{
	public Texture normalTexture;
	public Texture overTexture;
	public Texture clickTexture;
	public AudioClip clickSound;

	public virtual void Init()
	{
		SetTexture(normalTexture);
	}

	public virtual void Over()
	{
		SetTexture(overTexture);
	}

	public virtual void Exit()
	{
		SetTexture(normalTexture);
	}

	public virtual void Click()
	{
		// Without a click texture, the button falls back to the normal one.
		SetTexture(clickTexture ? clickTexture : normalTexture);
	}

	private void SetTexture(Texture texture)
	{
		// A missing texture leaves the current one unchanged. Nothing happens without a
		// GUITexture.
		if (texture && gameObject.guiTexture) gameObject.guiTexture.texture = texture;
	}
}
