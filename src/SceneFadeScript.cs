/*
 * A black fade overlay: show switches its GUITexture on and plays the show clip, while hide plays
 * the hide clip and the texture goes off either at once when no clip starts, or in Update once
 * visible is false and the animation has stopped.
 */
using UnityEngine;

/// <summary>
/// SceneFadeScript: die schwarze Blende. show() blendet ab, hide() blendet wieder auf.
/// </summary>
public class SceneFadeScript : MonoBehaviour
{
	public string showAnimation = "FadeOut";
	public string hideAnimation = "FadeIn";
	public bool visible;

	public virtual void show()
	{
		visible = true;
		if (gameObject.guiTexture) gameObject.guiTexture.enabled = true;
		if (gameObject.animation) gameObject.animation.Play(showAnimation);
	}

	public virtual void hide()
	{
		visible = false;
		if (gameObject.animation && gameObject.animation.Play(hideAnimation)) return;
		if (gameObject.guiTexture) gameObject.guiTexture.enabled = false;
	}

	public virtual void Update()
	{
		if (!visible && gameObject.guiTexture && gameObject.guiTexture.enabled && !(gameObject.animation && gameObject.animation.isPlaying))
			gameObject.guiTexture.enabled = false;
	}
}
