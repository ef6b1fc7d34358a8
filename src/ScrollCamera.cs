using UnityEngine;

/// <summary>
/// ScrollCamera: verschiebt die 3D-Kamera waagrecht um Pixel (positiv: nach links, wie scrolledPixel wächst).
/// </summary>
public class ScrollCamera : MonoBehaviour
{
	public float unitsPerPixel = 0.01f;
	public int scrolled;
	private Vector3 startPosition;
	private bool started;

	public virtual void Scroll(int pixels)
	{
		// The start position is taken on the first scroll, so Reset before any scroll leaves the
		// camera where it is.
		if (!started) { startPosition = transform.position; started = true; }
		scrolled += pixels;
		// For example, 100 pixels at 0.01 moves the camera one unit along its negative right axis.
		transform.position = transform.position - transform.right * (pixels * unitsPerPixel);
	}

	public virtual void Reset()
	{
		if (started) transform.position = startPosition;
		scrolled = 0;
	}
}
