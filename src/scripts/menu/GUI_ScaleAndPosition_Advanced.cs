using UnityEngine;

/// <summary>
/// GUI_ScaleAndPosition_Advanced: passt ein GUI-Element in den 4:3-Rahmen ein (Größe mit Data.scaleFactor, Lage mit der Rahmenbreite).
/// </summary>
public class GUI_ScaleAndPosition_Advanced : MonoBehaviour
{
	public float safeFrameWidth = -1;
	private bool adjusted;

	public virtual void Start()
	{
		AdjustGUI();
	}

	public virtual void AdjustGUI()
	{
		// This runs only once, so a second call does not scale the inset twice.
		if (adjusted) return;
		adjusted = true;
		float frame = safeFrameWidth > 0 ? safeFrameWidth : GUI_ScaleAndPositionMain.widthPercentUsedInSafeFrame;
		Vector3 pos = transform.position;
		// x is pulled toward the screen centre 0.5. For example, x 0.9 with frame 0.75 becomes
		// 0.8. Frames above 1 count as 1.
		pos.x = 0.5f + (pos.x - 0.5f) * Mathf.Min(frame, 1);
		transform.position = pos;
		if (gameObject.guiTexture)
		{
			Rect r = gameObject.guiTexture.pixelInset;
			gameObject.guiTexture.pixelInset = new Rect(r.x * Data.scaleFactor, r.y * Data.scaleFactor, r.width * Data.scaleFactor, r.height * Data.scaleFactor);
		}
	}
}
